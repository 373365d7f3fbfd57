/*
 * Builds the standard track object. The constructor paints the shared outside-track material with
 * the texture chosen for the playing scenario, and GetTrackPrefab instantiates one of fifteen
 * track prefabs from Resources. Track numbers above 15 reuse those prefabs as reversed variants. A
 * reversed variant also gets an obstructor prefab, a tree prefab, or both, and the tree is placed
 * by the three lookup methods keyed on the same selector.
 */
using System;
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories {
    internal class StandardTrack : AbstractTrack {
        /// <summary>
        /// Stays null when the outside-track material fails to load, and obstructors then receive a
        /// null main texture.
        /// </summary>
        private Texture texture;

        public StandardTrack(int trackNumber) : base(trackNumber) {
            // Setting mainTexture changes the loaded material asset itself, so every renderer
            // using it picks up the new texture. GetTrackTexture reads
            // History.Instance.PlayingScenario, which must already be set.
            var trackMaterial = Resources.Load(Constants.OutsideTrackTextureMaterial) as Material;
            if (trackMaterial != null) {
                texture = ItemTexture.GetTrackTexture();
                trackMaterial.mainTexture = texture;
            }
        }

        internal override GameObject GetTrackPrefab() {
            string trackNumberString;
            var isReversed = false;

            int trackSelector;

            // Numbers 16 to 30 fold back onto 1 to 15: 16 gives 1 and 29 gives 14. 30 is
            // special-cased to 15 because 30 % 15 is 0.
            if (TrackNumber > 15) {
                isReversed = true;
                trackSelector = TrackNumber != 30 ? TrackNumber%15 : 15;
            }
            else {
                trackSelector = TrackNumber;
            }

            // Pads to two digits, so selector 7 loads "Pista 007_B" and selector 12 loads "Pista
            // 012_B".
            if (trackSelector > 9) {
                trackNumberString = trackSelector.ToString();
            }
            else {
                trackNumberString = "0" + trackSelector;
            }

            TrackPrefab = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Tracks/Pista 0" + trackNumberString + "_B")) as GameObject;

            if (isReversed && TrackPrefab != null) {
                // Reversed selectors 6 to 15 get an obstructor named by the selector, for example
                // "Obstructor 7". Its first child is retextured and the obstructor is parented to
                // the track.
                if (trackSelector > 5) {
                    var obstructorPrefab = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Tracks/Obstructor " + trackSelector)) as GameObject;
                    if (obstructorPrefab != null) {
                        obstructorPrefab.transform.GetChild(0).renderer.material.mainTexture = texture;
                        obstructorPrefab.transform.parent = TrackPrefab.transform;
                    }
                }

                // Trees go on reversed selectors 1 to 5 and 11 to 15. So 6 to 10 get only an
                // obstructor, 1 to 5 only a tree, and 11 to 15 get both.
                if (trackSelector <= 5 || trackSelector > 10) {
                    var treePrefab = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Tracks/Tree 1")) as GameObject;
                    if (treePrefab != null) {
                        treePrefab.transform.parent = TrackPrefab.transform;
                        // Position and rotation are set as world values after parenting, so the
                        // lookup values are world coordinates, while localScale is relative to the
                        // track.
                        treePrefab.transform.position = GetTreePosition(trackSelector);
                        treePrefab.transform.rotation = Quaternion.Euler(GetTreeRotation(trackSelector));
                        treePrefab.transform.localScale = GetTreeScale(trackSelector);
                    }
                }
            }

            return TrackPrefab;
        }

        /// <summary>
        /// Holds placements only for the selectors that receive a tree; any other selector falls
        /// through to the value after the switch.
        /// </summary>
        private Vector3 GetTreePosition(int trackSelector) {
            switch (trackSelector) {
                case 1:
                return new Vector3(4f, 0f, 0f);
                case 2:
                return new Vector3(1.5f, 0f, -4f);
                case 3:
                return new Vector3(0f, 0f, -5f);
                case 4:
                return new Vector3(0f, 0f, -5f);
                case 5:
                return new Vector3(-1f, 0f, -4.5f);
                case 11:
                return new Vector3(4.5f, 0f, 0f);
                case 12:
                return new Vector3(-1f, 0f, -7.5f);
                case 13:
                return new Vector3(0f, 0f, -5.5f);
                case 14:
                return new Vector3(0f, 0f, -6.5f);
                case 15:
                return new Vector3(-2f, 0f, -3.5f);
            }

            return new Vector3(0f, -5f, 0f);
        }

        private Vector3 GetTreeRotation(int trackSelector) {
            switch (trackSelector) {
                case 1:
                return new Vector3(270f, 270f, 0f);
                case 2:
                return new Vector3(270f, 0f, 0f);
                case 3:
                return new Vector3(270f, 0f, 0f);
                case 4:
                return new Vector3(270f, 0f, 0f);
                case 5:
                return new Vector3(270f, 12f, 0f);
                case 11:
                return new Vector3(270f, 270f, 0f);
                case 12:
                return new Vector3(270f, 0f, 0f);
                case 13:
                return new Vector3(270f, 0f, 0f);
                case 14:
                return new Vector3(270f, 0f, 0f);
                case 15:
                return new Vector3(270f, 25f, 0f);
            }

            return new Vector3(270f, 0f, 0f);
        }

        private Vector3 GetTreeScale(int trackSelector) {
            switch (trackSelector) {
                case 1:
                return new Vector3(80f, 80f, 80f);
                case 2:
                return new Vector3(85f, 85f, 85f);
                case 3:
                return new Vector3(85f, 85f, 85f);
                case 4:
                return new Vector3(85f, 85f, 85f);
                case 5:
                return new Vector3(85f, 85f, 85f);
                case 11:
                return new Vector3(85f, 85f, 85f);
                case 12:
                return new Vector3(90f, 90f, 90f);
                case 13:
                return new Vector3(90f, 90f, 90f);
                case 14:
                return new Vector3(90f, 90f, 90f);
                case 15:
                return new Vector3(95f, 95f, 95f);
            }

            return new Vector3(270f, 0f, 0f);
        }
    }
}
