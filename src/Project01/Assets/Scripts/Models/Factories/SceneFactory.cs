/*
 * Picks scene, scenery and lights variants by graphics detail level: 0 low, 1 medium, 2 high, and
 * low for any other value. Every call constructs a new object, and that construction is what
 * instantiates prefabs, builds lights or retextures materials. Calling a method twice therefore
 * adds a second set to the scene.
 */
namespace Project01.Assets.Scripts.Models.Factories
{
    static class SceneFactory
    {
        /// <summary>
        /// Hold the scenery and lights created last; each call overwrites them and then returns
        /// that same object.
        /// </summary>
        private static AbstractScenery _scenery;
        private static AbstractLights _lights;

        internal static Scene GetScene(int sceneNumber)
        {

            switch (GameInfo.Instance.GraphicsDetailLevel)
            {
                case 0:  
         
                    return new LowQualityScene();

                case 1:

                   return new MediumQualityScene();
 
                case 2:

                    return new HighQualityScene(); 

                default:

                    return new LowQualityScene();

            }

        }

        /// <summary>
        /// The track number goes to the scenery's base constructor, which stores it and retextures
        /// the shared materials before the variant instantiates its prefab.
        /// </summary>
        internal static AbstractScenery GetScenery(int trackNumber)
        {

            switch (GameInfo.Instance.GraphicsDetailLevel)
            {
                case 0:

                    _scenery = new LowQualityScenery(trackNumber);

                    break;
                case 1:

                    _scenery = new MediumQualityScenery(trackNumber);

                    break;
                case 2:
                    

                    _scenery = new HighQualityScenery(trackNumber);


                    break;
                default:

                    _scenery = new LowQualityScenery(trackNumber);
                    break;

            }
                return _scenery;

        }

        /// <summary>
        /// The track number reaches AbstractLights, where the medium and high variants use it to
        /// choose a lighting preset, while the low variant loads a fixed prefab.
        /// </summary>
        internal static AbstractLights GetLights(int trackNumber)
        {

            switch (GameInfo.Instance.GraphicsDetailLevel)
            {
                case 0:
                   
                    _lights = new LowQualityLights(trackNumber);

                    break;
                case 1:

                    _lights = new MediumQualityLights(trackNumber);

                    break;
                case 2:
                   
                    _lights = new HighQualityLights(trackNumber);


                    break;
                default:

                    _lights = new LowQualityLights(trackNumber);
                    break;

            }
            return _lights;

        }



    }


}
