/*
 * Builds the lighting rig for a track. A subclass constructor calls AssignLights, which maps the
 * track number onto one of six presets. CreateLights then makes an empty root, hangs that preset's
 * directional lights under it through CreateLight, and sets the scene-wide ambient colour. The
 * finished root is kept in LightsPrefab and handed out by GetLightsPrefab. TrackNumber is set by
 * the base constructor before the subclass constructor runs, so the preset is chosen from it.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
    abstract class AbstractLights
    {
        /// <summary>
        /// Track number given to the constructor; AssignLights reads it and nothing else to pick
        /// the preset.
        /// </summary>
        protected int TrackNumber;
        /// <summary>
        /// Root of the built rig; it stays null until a subclass constructor assigns it.
        /// </summary>
        protected GameObject LightsPrefab { get; set; }

        /// <summary>
        /// Only stores the track number; building the lights is left to the subclass constructor,
        /// which runs after this one.
        /// </summary>
        internal AbstractLights(int trackNumber)
        {
            TrackNumber = trackNumber;
        }

        /// <summary>
        /// Returns the stored root as it is, so a subclass that never assigned LightsPrefab yields
        /// null.
        /// </summary>
        internal GameObject GetLightsPrefab()
        {
            return LightsPrefab;
        }
        
        /// <summary>
        /// Tracks are grouped in blocks of five per preset: 1–5 White, 6–10 FullMoon, 11–15
        /// Sunrise, 16–20 NightCloud, 21–25 Noon and 26–30 Sunset, so track 12 gets Sunrise. Each
        /// call creates new GameObjects in the scene and overwrites the global ambient colour.
        /// </summary>
        protected GameObject AssignLights()
        {

            switch (TrackNumber)
            {

                case 1:
                case 2:
                case 3:
                case 4:
                case 5:

                    return CreateLights(LightTypes.White);

                case 6:
                case 7:
                case 8:
                case 9:
                case 10:

                    return CreateLights(LightTypes.FullMoon);

                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    
                    return CreateLights(LightTypes.Sunrise);

                case 16:
                case 17:
                case 18:
                case 19:
                case 20:

                    return CreateLights(LightTypes.NightCloud);

                case 21:
                case 22:
                case 23:
                case 24:
                case 25:

                    return CreateLights(LightTypes.Noon);

                case 26:
                case 27:
                case 28:
                case 29:
                case 30:

                    return CreateLights(LightTypes.Sunset);

                // Any number outside 1–30, such as 0, a negative value or 31, falls back to the
                // White preset.
                default:

                    return CreateLights(LightTypes.White);

            }
        }

        /// <summary>
        /// Creates an empty root whose name joins "LightsSystem", the current graphics detail level
        /// and the preset's enum name; detail level 2 with Sunrise gives "LightsSystem2Sunrise".
        /// The preset's lights are then built as children of that root. Every light sits at the
        /// origin with range 10, and the lights differ only in colour, rotation and intensity.
        /// </summary>
        private GameObject CreateLights(LightTypes type)
        {
            var lights = new GameObject("LightsSystem" + GameInfo.Instance.GraphicsDetailLevel + type);

            switch(type)
            {

                // Four white lights at intensity 0.2: one at 70 on X, and three at -20 on X spread
                // 70 degrees apart on Y (70, 140 and 210).
                case LightTypes.White:

                    CreateLight(LightType.Directional,"DirectionalLight01", new Color(1,1,1), new Vector3(0,0,0), new Vector3(70,0,0),0.2f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional,"DirectionalLight02", new Color(1,1,1), new Vector3(0,0,0),new Vector3(-20, 70,0),0.2f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional,"DirectionalLight03", new Color(1,1,1), new Vector3(0,0,0),new Vector3(-20,140,0),0.2f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional,"DirectionalLight04", new Color(1,1,1), new Vector3(0,0,0),new Vector3(-20,210,0),0.2f,10).transform.parent = lights.transform;

                    // RenderSettings.ambientLight is scene-wide, so the preset built last decides
                    // the ambient colour for everything in the scene.
                    RenderSettings.ambientLight = new Color(0.57f,0.57f,0.57f);

                    break;

                // Seven dim lights at intensity 0.1. One points straight down (X 90) and one
                // straight up (X 270). The other five are level and spaced 60 degrees apart on Y
                // (300, 0, 60, 120 and 180). Only the first light is tinted.
                case LightTypes.FullMoon:

                    CreateLight(LightType.Directional, "DirectionalLight01", new Color(0.98f,1,0.91f),new Vector3(0,0,0),new Vector3(90,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight02", new Color(1,1,1), new Vector3(0,0,0),new Vector3(270,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight03", new Color(1,1,1), new Vector3(0,0,0),new Vector3(0,300,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight04", new Color(1,1,1), new Vector3(0,0,0),new Vector3(0,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight05", new Color(1,1,1), new Vector3(0,0,0),new Vector3(0,60,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight06", new Color(1,1,1), new Vector3(0,0,0),new Vector3(0,120,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight07", new Color(1,1,1), new Vector3(0,0,0),new Vector3(0,180,0),0.1f,10).transform.parent = lights.transform;



                    RenderSettings.ambientLight = new Color(0.23f,0.23f,0.2f);

                    break;

                // The same seven-light layout as FullMoon with one shared cold tint, plus an
                // eighth warm light at intensity 0.5 turned to -120 on Y; that eighth light is the
                // strongest in the rig.
                case  LightTypes.Sunrise:

                    CreateLight(LightType.Directional, "DirectionalLight01", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(90,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight02", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(270,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight03", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,300,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight04", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight05", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,60,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight06", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,120,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight07", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,180,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight08", new Color(0.35f,0.20f,0.10f),new Vector3(0,0,0),new Vector3(0,-120,0),0.5f,10).transform.parent = lights.transform;


                    RenderSettings.ambientLight = new Color(0.72f,0.65f,0.48f);

                    break;

                // The FullMoon layout at the lower intensity 0.08, with the six lights after the
                // first sharing a pale tint; the ambient colour is the bluish (0.2, 0.23, 0.30).
                case LightTypes.NightCloud:
                    
                    CreateLight(LightType.Directional, "DirectionalLight01", new Color(1,1,1),new Vector3(0,0,0),new Vector3(90,0,0),0.08f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight02", new Color(0.87f,0.96f,0.99f),new Vector3(0,0,0),new Vector3(270,0,0),0.08f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight03", new Color(0.87f,0.96f,0.99f),new Vector3(0,0,0),new Vector3(0,300,0),0.08f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight04", new Color(0.87f,0.96f,0.99f),new Vector3(0,0,0),new Vector3(0,0,0),0.08f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight05", new Color(0.87f,0.96f,0.99f),new Vector3(0,0,0),new Vector3(0,60,0),0.08f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight06", new Color(0.87f,0.96f,0.99f),new Vector3(0,0,0),new Vector3(0,120,0),0.08f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight07", new Color(0.87f,0.96f,0.99f),new Vector3(0,0,0),new Vector3(0,180,0),0.08f,10).transform.parent = lights.transform;

                    RenderSettings.ambientLight = new Color(0.2f,0.23f,0.30f);
                    
                    break;

                // Sunrise's seven cold lights plus the same warm eighth light, but here it is
                // aimed at -60 on X instead of being rotated on Y, and the ambient colour is
                // brighter and warmer.
                case LightTypes.Noon:

                    CreateLight(LightType.Directional, "DirectionalLight01", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(90,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight02", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(270,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight03", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,300,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight04", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight05", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,60,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight06", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,120,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight07", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,180,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight08", new Color(0.35f,0.20f,0.10f),new Vector3(0,0,0),new Vector3(-60,0,0),0.5f,10).transform.parent = lights.transform;

                    RenderSettings.ambientLight = new Color(0.9f,0.77f,0.44f);
                    
                    break;

                // Like Noon, except the eighth light is a deeper orange (0.58, 0.18, 0) turned 60
                // on Y and the ambient colour is a dark red.
                case LightTypes.Sunset:

                    CreateLight(LightType.Directional, "DirectionalLight01", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(90,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight02", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(270,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight03", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,300,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight04", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,0,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight05", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,60,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight06", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,120,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight07", new Color(0.77f, 0.94f, 1f),new Vector3(0,0,0),new Vector3(0,180,0),0.1f,10).transform.parent = lights.transform;
                    CreateLight(LightType.Directional, "DirectionalLight08", new Color(0.58f,0.18f,0.00f),new Vector3(0,0,0),new Vector3(0,60,0),0.5f,10).transform.parent = lights.transform;


                    RenderSettings.ambientLight = new Color(0.35f,0.20f,0.19f);
                    break;


            }

            // A LightTypes value the switch does not handle still returns the root, with no
            // children and the ambient colour left unchanged.
            return lights;

        }

        /// <summary>
        /// Creates one named GameObject with a Light component and applies its type, colour,
        /// intensity, range, world position and Euler rotation. The caller then parents it under
        /// the root; reassigning the parent keeps this world pose.
        /// </summary>
        private GameObject CreateLight(LightType lightType, string lightName, Color lightColor, Vector3 lightPosition, Vector3 lightRotation, float lightIntensity, int lightRange)
        {
            var lights = new GameObject(lightName);

            lights.AddComponent<Light>();
            // light is the shortcut accessor to the Light component, so it can only be used after
            // AddComponent has added one.
            lights.light.type = lightType;

            // The spot angle applies only to spot lights, so 45 is set just for that type.
            if(lights.light.type == LightType.Spot)
            {
                lights.light.spotAngle = 45;
            }


            lights.light.color = lightColor;
            lights.light.intensity = lightIntensity;
            lights.light.range = lightRange;
            lights.transform.position = lightPosition;
            lights.transform.eulerAngles = lightRotation;

            return lights;
        }

    }
}
