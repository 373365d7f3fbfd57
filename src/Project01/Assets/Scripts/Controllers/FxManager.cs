/*
 * Spawns visual effect prefabs by name at a world position through a single shared instance.
 * InstantiateEffectsPrefab turns an effect type into a resource path, rotating among variants by a
 * running call counter. ShowFx loads that prefab through Resources once, caches it and
 * instantiates it with no rotation.
 */
using System.Collections.Generic;
using UnityEngine;
using Project01.Assets.Scripts.Models;

namespace Project01.Assets.Scripts.Controllers
{
    /// <summary>
    /// Keeps track of the visual FX prefabs for the game.
    /// </summary>
    public sealed class FxManager
    {
        /// <summary>
        /// The private constructor leaves the static instance below as the only one.
        /// </summary>
        FxManager() { }
        static readonly FxManager instance = new FxManager();
        public static FxManager Instance { get { return instance; } }

        /// <summary>
        /// Caches the result of Resources.Load per path, null results included, so a missing
        /// resource is looked up once and then only logged on each call.
        /// </summary>
        private readonly Dictionary<string, UnityEngine.Object> fxNamesToPrefabsDictionary = new Dictionary<string, UnityEngine.Object>();
        private void ShowFx(string fxName, Vector3 position)
        {
            if (!fxNamesToPrefabsDictionary.ContainsKey(fxName))
                fxNamesToPrefabsDictionary.Add(fxName, Resources.Load(fxName));

            if (fxNamesToPrefabsDictionary[fxName] == null)
                Debug.Log("fxNamesToPrefabsDictionary[fxName] == null using fxName " + fxName);
            else
                UnityEngine.Object.Instantiate(fxNamesToPrefabsDictionary[fxName], position, Quaternion.identity);
        }

        /// <summary>
        /// Static and shared by every effect type, so which variant a type gets depends on all
        /// effect calls made before it.
        /// </summary>
        private static int _fxCounter;
        internal void InstantiateEffectsPrefab(FxTypes type, Vector3 position)
        {
            _fxCounter++;

            string effectName = null;
            switch (type)
            {
                case FxTypes.Hit:
                    // The counter is incremented before use, so a first call with Hit gives 1 % 4
                    // = 1 and the White hit, and a Hit straight after gives the White+Text one.
                    switch (_fxCounter % 4)
                    {
                        case 0:
                            effectName = "Effects/CFXM_Hit_B Blue";
                            break;
                        case 1:
                            effectName = "Effects/CFXM_Hit_C White";
                            break;
                        case 2:
                            effectName = "Effects/CFXM_Hit_C White+Text";
                            break;
                        case 3:
                            effectName = "Effects/CFXM_SmokePuffsAlt";
                            break;
                    }
                    break;
                case FxTypes.WrongHit:
                    effectName = "Effects/CFXM_SmallExplosion";
                    break;
                case FxTypes.Sparks:
                    // Alternates between two variants, but because other effect types also advance
                    // the counter, consecutive Sparks calls can repeat the same one.
                    switch (_fxCounter % 2)
                    {
                        case 0:
                            effectName = "Effects/CFXM_Hit_A Directional Red";
                            break;
                        case 1:
                            effectName = "Effects/CFXM_GroundHit";
                            break;
                    }
                    break;
                case FxTypes.Flash:
                    effectName = "Effects/CFXM_MagicPoof";
                    break;
                case FxTypes.Explosion:
                    switch (_fxCounter % 2)
                    {
                        case 0:
                            effectName = "Effects/CFXM_SmokeExplosion";
                            break;
                        case 1:
                            effectName = "Effects/CFXM_SmokeExplosionAlt";
                            break;
                    }
                    break;
                case FxTypes.Portal:
                    switch (_fxCounter % 2)
                    {
                        case 0:
                            effectName = "Effects/CFXM_LightWall";
                            break;
                        case 1:
                            effectName = "Effects/CFXM_LightWall+Text";
                            break;
                    }
                    break;
            }
            ShowFx(effectName, position);
        }
    }
}
