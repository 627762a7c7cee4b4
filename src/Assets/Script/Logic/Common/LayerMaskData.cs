/*
 * Each mask ORs layer bits; the buff mask adds bit 13.
 */
namespace ACTBATTLE
{
    //射线检测用的层掩码：墙体
    public enum LayerMaskData
    {
        MASK_FIGHT3D = 1 << 10 | 1 << 16,
        MASK_BUFF3D = 1 << 10 | 1 << 13 | 1 << 16,
    }
}
