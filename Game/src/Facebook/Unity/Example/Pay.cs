/*
 * Example menu page that takes a product string and starts a Facebook Canvas payment for it, with
 * HandleResult receiving the outcome.
 */
using Facebook.Unity;
using UnityEngine;

namespace Facebook.Unity.Example
{
    class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);

            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FacebookDelegate<IPayResult> callback = this.HandleResult;
            // Action "purchaseitem", quantity 1, optional arguments left null.
            FB.Canvas.Pay(payProduct, "purchaseitem", 1, null, null, null, null, null, callback);
        }
    }
}
