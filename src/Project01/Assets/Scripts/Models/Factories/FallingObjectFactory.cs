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

            string clip;

            switch (GameInfo.Instance.GraphicsDetailLevel)
            {
                case 0:
                   clip = Constants.LowQualityFallingObjectPrefab;
                    break;
                case 1:
                  clip =  Constants.MediumQualityFallingObjectPrefab;
                    break;
                case 2:
                    clip = Constants.HighQualityFallingObjectPrefab;
                    break;
                default:
                    clip = Constants.LowQualityFallingObjectPrefab;
                    break;
            }

            var o = Object.Instantiate(Resources.Load(clip), transform.position, transform.rotation) as GameObject;

            return o;

        }
    }
}
