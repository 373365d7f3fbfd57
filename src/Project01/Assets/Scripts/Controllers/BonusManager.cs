/*
 * Creates, caches and describes the game's bonus objects, and broadcasts a bonus's effect to
 * listeners. A single shared instance keeps one instantiated GameObject per bonus type:
 * Instantiate and GetBonusPrefab both fill and read the same dictionary, so the first call for a
 * type creates the object and later calls return that same object. Execute raises the static
 * BonusEvent, and subscribers such as Cart react to the bonus type they receive. GetPrefabPath
 * maps a type to a Resources path. GetBonusName and GetBonusDescription look up localized text for
 * a type through Smart Localization.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Project01.Assets.Scripts.Models;
using UnityEngine;
using Random = UnityEngine.Random;
using SmartLocalization;

namespace Project01.Assets.Scripts.Controllers
{
    public sealed class BonusManager
    {
        #region Variables

        private readonly Dictionary<BonusTypes, GameObject> bonusObjects;      //this Dictionary stores all instantiated bonus prefabs
        /// <summary>
        /// Read once, when the singleton is constructed on first use of the class, so later calls
        /// all use that same LanguageManager reference.
        /// </summary>
        private LanguageManager language = LanguageManager.Instance;

        #endregion

        #region Instance

        private BonusManager()
        {
            bonusObjects = new Dictionary<BonusTypes, GameObject>();
        }

        /// <summary>
        /// Built once by the static initializer; the private constructor means this is the only
        /// instance, and every caller shares its dictionary.
        /// </summary>
        private static readonly BonusManager instance = new BonusManager();

        public static BonusManager Instance
        {
            get { return instance; }
        }

        #endregion

        #region BonusEvents

        /// <summary>
        /// The event is static, so handlers are attached to the class rather than the instance;
        /// Cart adds its handler in OnEnable and removes it in OnDisable.
        /// </summary>
        public delegate void BonusHandler(object o, BonusEventArgs args);
        public static event BonusHandler BonusEvent;

        #endregion

        #region Methods

        /// <summary>
        /// Sends the bonus type to every current subscriber with a null sender. The null check
        /// skips the call when nobody has subscribed, since raising an event with no handlers would
        /// throw a NullReferenceException.
        /// </summary>
        internal void Execute(BonusTypes bonusType)
        {
            if (BonusEvent != null)
            {
                BonusEvent(null, new BonusEventArgs(bonusType));
            }
        }

        /// <summary>
        /// Returns the cached object for the type, creating it only when there is no entry or the
        /// entry has been destroyed; it never makes a second copy. For example, the first call with
        /// Explosive loads the prefab at Constants.PrefabBonusExplosive, instantiates it at the
        /// origin, parents it under Futile and stores it, and a second call returns that same
        /// object with its layers set again.
        /// </summary>
        internal GameObject Instantiate(BonusTypes bonusType)
        {
            if (!bonusObjects.ContainsKey(bonusType))   //this bonustype was not instantiated before - add it to dictionary
            {
                // Resources.Load finds the asset by the path from GetPrefabPath, and the "as
                // GameObject" cast yields null when the instantiated result is not a GameObject.
                GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(GetPrefabPath(bonusType)), new Vector3(0,0,0), Quaternion.identity) as GameObject;

                //if the game object is not 'null', parent this gameobject under the Futile instance and add it to the Dictionary
                if (gameObject != null)
                {
                    // Parenting under Futile's transform places the bonus in the Futile hierarchy;
                    // GetBonusPrefab leaves out this step.
                    gameObject.transform.parent = Futile.instance.transform;
                    bonusObjects.Add(bonusType, gameObject);
                }
            }
            else
            {
                // Unity's overloaded equality makes a destroyed GameObject compare equal to null,
                // so an entry whose object has been destroyed is replaced with a fresh instance
                // under the same key.
                if (bonusObjects[bonusType] == null)    //this bonustype was instantiated before but the gameobject in the dictionary is null - replace it
                {
                    GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(GetPrefabPath(bonusType)), new Vector3(0,0,0), Quaternion.identity) as GameObject;
                    if (gameObject != null)
                    {
                        gameObject.transform.parent = Futile.instance.transform;
                        bonusObjects[bonusType] = gameObject;
                    }
                }
            }

            GameObject resultGameObject = bonusObjects[bonusType];
            if (resultGameObject != null)
            {
                // Layers are set on every call, cached objects included, but only on the root and
                // its direct children, because enumerating a Transform yields only its immediate
                // children; grandchildren keep their prefab layer.
                resultGameObject.layer = GameStarter.FutileLayer;
                foreach (Transform item in resultGameObject.transform)
                {
                    item.gameObject.layer = GameStarter.FutileLayer;
                }
            }
            else
            {
                Debug.Log("Error: gameObject = bonusObjects[bonusType] is null");
            }

            return bonusObjects[bonusType];
        }

        //only returns gameobject instance, does not move it under the Futile instance
        internal GameObject GetBonusPrefab(BonusTypes bonusType)
        {
            // Uses the same cache as Instantiate, so whichever of the two methods first runs for a
            // type decides whether the stored object sits under Futile; an object created here
            // stays at the root, and an object created by Instantiate is returned here already
            // parented. This method never changes layers.
            if (!bonusObjects.ContainsKey(bonusType))   //this bonustype was not instantiated before - add it to dictionary
            {
                GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(GetPrefabPath(bonusType)), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

                if (gameObject != null)
                {
                    bonusObjects.Add(bonusType, gameObject);
                }
            }
            else
            {
                if (bonusObjects[bonusType] == null)    //this bonustype was instantiated before but the gameobject in the dictionary is null - replace it
                {
                    GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(GetPrefabPath(bonusType)), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    if (gameObject != null)
                    {
                        bonusObjects[bonusType] = gameObject;
                    }
                    else
                    {
                        Debug.Log("Error: gameObject = bonusObjects[bonusType] is null");
                    }
                }
            }

            return bonusObjects[bonusType];
        }

        /// <summary>
        /// Maps each bonus type to its Resources prefab path constant; any value not listed falls
        /// back to the Explosive prefab path.
        /// </summary>
        internal string GetPrefabPath(BonusTypes bonusType)
        {
            string path;
            switch (bonusType)
            {
                case BonusTypes.Explosive:
                    path = Constants.PrefabBonusExplosive;
                    break;
                case BonusTypes.AddLife:
                    path = Constants.PrefabBonusAddLife;
                    break;
                case BonusTypes.ClearMisses:
                    path = Constants.PrefabBonusDeleteMisses;
                    break;
                case BonusTypes.DeleteFirstObjects:
                    path = Constants.PrefabBonusDeleteFirstCarts;
                    break;
                case BonusTypes.FreezeObjects:
                    path = Constants.PrefabBonusFreeze;
                    break;
                case BonusTypes.FreezeShooter:
                    path = Constants.PrefabBonusHandcuffs;
                    break;
                case BonusTypes.InvisibleObjects:
                    path = Constants.PrefabBonusGhost;
                    break;
                case BonusTypes.Multicolor:
                    path = Constants.PrefabBonusMulticolor;
                    break;
                case BonusTypes.NextLevel:
                    path = Constants.PrefabBonusKey;
                    break;
                case BonusTypes.Nuclear:
                    path = Constants.PrefabBonusNuclear;
                    break;
                case BonusTypes.Portal:
                    path = Constants.PrefabBonusPortal;
                    break;
                case BonusTypes.Pulse:
                    path = Constants.PrefabBonusPulse;
                    break;
                case BonusTypes.SlowObjects:
                    path = Constants.PrefabBonusSnail;
                    break;
                case BonusTypes.NightVision:
                    path = Constants.PrefabBonusNightVision;
                    break;
                case BonusTypes.UpsideDown:
                    path = Constants.PrefabBonusUpsideDown;
                    break;
                case BonusTypes.Blur:
                    path = Constants.PrefabBonusBlur;
                    break;
                default:
                    path = Constants.PrefabBonusExplosive;
                    break;
            }

            return path;
        }


        /// <summary>
        /// Builds no key at runtime: each case passes a fixed key of the form
        /// "Controllers.BonusManager.BonusName." followed by the enum member's name. A type without
        /// a case returns null instead of text.
        /// </summary>
        internal string GetBonusName(BonusTypes bonusType)
        {
            string result = null;
            switch (bonusType)
            {
                case BonusTypes.Explosive:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.Explosive");
                    break;
                case BonusTypes.AddLife:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.AddLife");
                    break;
                case BonusTypes.ClearMisses:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.ClearMisses");
                    break;
                case BonusTypes.DeleteFirstObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.DeleteFirstObjects");
                    break;
                case BonusTypes.FreezeObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.FreezeObjects");
                    break;
                case BonusTypes.FreezeShooter:
                   result = language.GetTextValue("Controllers.BonusManager.BonusName.FreezeShooter");
                    break;
                case BonusTypes.InvisibleObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.InvisibleObjects");
                    break;
                case BonusTypes.Multicolor:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.Multicolor");
                    break;
                case BonusTypes.NextLevel:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.NextLevel");
                    break;
                case BonusTypes.Nuclear:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.Nuclear");
                    break;
                case BonusTypes.Portal:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.Portal");
                    break;
                case BonusTypes.Pulse:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.Pulse");
                    break;
                case BonusTypes.SlowObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.SlowObjects");    
                    break;
                case BonusTypes.NightVision:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.NightVision");    
                    break;
                case BonusTypes.UpsideDown:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.UpsideDown");
                    break;
                case BonusTypes.Blur:
                    result = language.GetTextValue("Controllers.BonusManager.BonusName.Blur");
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Works like GetBonusName, but with keys under
        /// "Controllers.BonusManager.BonusDescription."; a type without a case returns null.
        /// </summary>
        internal string GetBonusDescription(BonusTypes bonusType)
        {
            string result = null;
            switch (bonusType)
            {
                case BonusTypes.Explosive:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.Explosive");
                    break;
                case BonusTypes.AddLife:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.AddLife");
                    break;
                case BonusTypes.ClearMisses:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.ClearMisses");
                    break;
                case BonusTypes.DeleteFirstObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.DeleteFirstObjects");
                    break;
                case BonusTypes.FreezeObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.FreezeObjects");
                    break;
                case BonusTypes.FreezeShooter:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.FreezeShooter");
                    break;
                case BonusTypes.InvisibleObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.InvisibleObjects");
                    break;
                case BonusTypes.Multicolor:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.Multicolor");
                    break;
                case BonusTypes.NextLevel:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.NextLevel");
                    break;
                case BonusTypes.Nuclear:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.Nuclear");
                    break;
                case BonusTypes.Portal:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.Portal");
                    break;
                case BonusTypes.Pulse:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.Pulse");
                    break;
                case BonusTypes.SlowObjects:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.SlowObjects");
                    break;
                case BonusTypes.NightVision:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.NightVision");
                    break;
                case BonusTypes.UpsideDown:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.UpsideDown");    
                    break;
                case BonusTypes.Blur:
                    result = language.GetTextValue("Controllers.BonusManager.BonusDescription.Blur");
                    break;
                default:
                    break;
            }

            return result;
        }

        #endregion

    }
}
