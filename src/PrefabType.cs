/*
 * Keys for the prefabs that ResourcesCacher.GetResource hands back, the same object on every later
 * call.
 */
namespace ShadowPlay.Util
{
    //ResourcesCacher가 프리팹 경로를 찾는 키
    public enum PrefabType
    {
        Star,
        ArcPath,
        LinePath,
        LightSource,
        BasicPlatform,
        Glass,
        SwitchWall,
        Jumppad,
        Switch,
        LineToArcPathCenter,
        GravityChanger
    }
}
