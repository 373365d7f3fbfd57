/*
 * Picks the cart class by graphics detail level (0 low, 1 medium, 2 high) and falls back to the
 * low-quality cart for any other value; each call returns a new instance.
 */
namespace Project01.Assets.Scripts.Models.Factories
{
    static class CartFactory
    {
        
        internal static AbstractCart GetCart()
        {

            switch (GameInfo.Instance.GraphicsDetailLevel)
            {
                case 0:
                    
                   return new LowQualityCart();
                    
                case 1:
                  
                   return new MediumQualityCart();

                case 2:
                   
                   return new HighQualityCart();

                default:
                
                   return new LowQualityCart();


            }

        }


    }


}
