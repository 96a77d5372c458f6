using System.Text.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using PVPSdk;
using PVPProtobuf_Token;

/// <summary>
/// Checks one purchase's store receipt with the game server (Payment/CheckGooglePlayBilling).
/// A verified purchase is delivered; a refused one is closed without goods. Without an answer the
/// purchase stays pending, and the store hands it again on the next start.
/// </summary>
public class PurchaseValidator
{
    private const float TIMEOUT = 15f;

    private Product product;
    private ProductDeliverer deliverer;

    public PurchaseValidator(PurchaseEventArgs e, ProductDeliverer deliverer)
    {
        this.product = e.purchasedProduct;
        this.deliverer = deliverer;
    }

    public void Validate()
    {
        string purchaseData, signature;
        readReceipt(product.receipt, out purchaseData, out signature);

        var request = new Payment_CheckGooglePlayBilling_Request();
        request.app_key = PVPGlobal.appKey;
        request.inapp_purchase_data = purchaseData;
        request.inapp_data_signature = signature;
        Connection.Post<Payment_CheckGooglePlayBilling_Request, Payment_CheckGooglePlayBilling_Response>(request, TIMEOUT, validated);
    }

    private void validated(int errorCode, Payment_CheckGooglePlayBilling_Response response)
    {
        if (errorCode != 0)
        {
            Debug.LogWarning("Purchase validation failed with error code " + errorCode);
            return;
        }

        if (response.is_verified != 0)
        {
            deliverer.Deliver(product);
        }
        else
        {
            Debug.LogWarning("Purchase refused by the server: " + product.transactionID);
            deliverer.Confirm(product);
        }
    }

    /// <summary>
    /// A Google Play receipt carries the purchase data and its signature in its Payload; any other
    /// receipt is sent whole, unsigned.
    /// </summary>
    private static void readReceipt(string receipt, out string purchaseData, out string signature)
    {
        purchaseData = receipt ?? string.Empty;
        signature = string.Empty;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(purchaseData))
            {
                JsonElement payload;
                if (doc.RootElement.TryGetProperty("Payload", out payload) && payload.ValueKind == JsonValueKind.String && payload.GetString().Length > 0)
                {
                    using (JsonDocument google = JsonDocument.Parse(payload.GetString()))
                    {
                        purchaseData = google.RootElement.GetProperty("json").GetString();
                        signature = google.RootElement.GetProperty("signature").GetString();
                    }
                }
            }
        }
        catch (JsonException)
        {
        }
    }
}
