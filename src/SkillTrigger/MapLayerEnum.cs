/*
 * Layer numbers; 12, 19 and 20 match BodyLayers and LayerMaskType.
 */
namespace SkillTrigger
{
    public enum MapLayerEnum
    {
        EnemyLayer = 12,
        DisAllPlayerOutlineLayers = 16,
        EnemyLayer3 = 19,
        EnemyLayer2 = 20,
    }
}
