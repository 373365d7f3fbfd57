/*
 * Chooses falling-object variants by graphics detail level: 0 low, 1 medium, 2 high, and low for
 * any other value. GetFallingObject returns the matching FallingObject subclass, and
 * GetFallingObjectPrefab instantiates the matching prefab at a given pose.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    class FallingObjectFactory
    {
        private static FallingObjectFactory _instance;
       
        private FallingObjectFactory()
        {
            
        }

        public static FallingObjectFactory Instance
        {
            // Creates the single instance lazily on first access and returns that same instance
            // afterwards.
            get { return _instance ?? (_instance = new FallingObjectFactory()); }
        }

        internal static  FallingObject GetFallingObject()
        {
            switch (GameInfo.Instance.GraphicsDetailLevel)
            {
                case 0:
                    return new LowQualityFallingObject();
                case 1:
                    return new MediumQualityFallingObject();
                case 2:
                    return new HighQualityFallingObject();
                default:
                    return new LowQualityFallingObject();
            }

        }
        
        internal static GameObject GetFallingObjectPrefab(Transform transform)
        {

            string prefabPath;

            switch (GameInfo.Instance.GraphicsDetailLevel)
            {
                case 0:
                   prefabPath = Constants.LowQualityFallingObjectPrefab;
                    break;
                case 1:
                  prefabPath =  Constants.MediumQualityFallingObjectPrefab;
                    break;
                case 2:
                    prefabPath = Constants.HighQualityFallingObjectPrefab;
                    break;
                default:
                    prefabPath = Constants.LowQualityFallingObjectPrefab;
                    break;
            }

            // Instantiates at the transform's world position and rotation; if the loaded asset is
            // not a GameObject, the cast yields null.
            return Object.Instantiate(Resources.Load(prefabPath), transform.position, transform.rotation) as GameObject;

        }
    }
}
