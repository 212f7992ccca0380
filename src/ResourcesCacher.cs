/*
 * Loads prefabs from Resources by PrefabType on first request and keeps them in a dictionary, so
 * later requests for the same type return the stored object without loading again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ShadowPlay.Util
{
    //리소스 폴더 참조 캐싱
    //리소스에서 가져온 레퍼런스를 레퍼런스 변수에 데이터 캐싱
    //레퍼런스 변수에 Null 체크 후 참조
    public static class ResourcesCacher
    {
        private static Dictionary<PrefabType, GameObject> cachedResources = new Dictionary<PrefabType, GameObject>();

        /// <summary>
        /// Gives the Resources path for each PrefabType; a type missing here makes GetResource
        /// throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<PrefabType, string> resourcePaths = new Dictionary<PrefabType, string>
        {
            {PrefabType.Star,   "Prefabs/Star"},
            {PrefabType.ArcPath,   "Prefabs/ArcPath"},
            {PrefabType.LinePath,   "Prefabs/LinePath"},
            {PrefabType.LightSource,    "Prefabs/LightSource" },
            {PrefabType.BasicPlatform,  "Prefabs/Platform" },
            {PrefabType.Glass,  "Prefabs/Glass" },
            {PrefabType.SwitchWall, "Prefabs/SwitchWall" },
            {PrefabType.Jumppad,    "Prefabs/Jumppad" },
            {PrefabType.Switch,     "Prefabs/Switch" },
            {PrefabType.LineToArcPathCenter,   "Prefabs/LineToArcPathCenter" },
            {PrefabType.GravityChanger,     "Prefabs/GravityChanger" }
        };

        public static GameObject GetResource (PrefabType type)
        {
            if (!cachedResources.ContainsKey(type))
            {
                // A null result from Resources.Load is stored as well, so that type is not loaded
                // again.
                cachedResources[type] = Resources.Load<GameObject>(resourcePaths[type]);
            }
            return cachedResources[type];
        }
    }
}
