namespace IO.Operations
{
}
