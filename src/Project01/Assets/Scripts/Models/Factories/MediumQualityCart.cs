/*
 * Instantiates the medium-quality cart prefab at the given pose into CartPrefab.
 * SetCartColorTexture depends on that field, so GetCartPrefab must run first. It looks for the
 * first transform named "rostro", root included, and gets null if none exists.
 */
using System.Linq;
using UnityEngine;


namespace Project01.Assets.Scripts.Models.Factories
{
   class MediumQualityCart : AbstractCart
   {
        internal override GameObject GetCartPrefab(Transform transform)
        {
            CartPrefab = Object.Instantiate(Resources.Load(Constants.MediumQualityCartPrefab), transform.position, transform.rotation) as GameObject;

            return CartPrefab;



        }

        internal override void SetCartColorTexture(Texture texture)
        {

            TexturedCharacter = CartPrefab.GetComponentsInChildren<Transform>()
                    .FirstOrDefault(c => c.gameObject.name == "rostro");

            SetTexture(texture);

        }
    }
}
