//角色碰撞用的球
public class CollisionSphere
{
}
