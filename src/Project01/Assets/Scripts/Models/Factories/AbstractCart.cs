/*
 * Base for cart classes: subclasses supply a cart GameObject and apply a color texture, using
 * shared helpers that set the textured character's texture or hide its renderer.
 */
using UnityEngine;

namespace Project01.Assets.Scripts.Models.Factories
{
	abstract class AbstractCart
	{
		protected GameObject CartPrefab;

        protected Transform TexturedCharacter;

        abstract internal GameObject GetCartPrefab(Transform transform);

		abstract internal void SetCartColorTexture(Texture texture);

        protected void SetTexture(Texture texture)
        {
            if (TexturedCharacter != null)
            {
                TexturedCharacter.renderer.material.mainTexture = texture;
            }
        }

		internal void SetInvisibleCharacter(bool isInvisible)
		{
			// Requires TexturedCharacter to be set; only SetTexture skips a null one.
			TexturedCharacter.renderer.enabled = (!isInvisible);
		}
	}
}
