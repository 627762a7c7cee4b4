public partial class WndNewWaitMono2 : BaseMono
{
}
