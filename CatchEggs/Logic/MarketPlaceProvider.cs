/*
 * Opens the Windows Phone Marketplace details page with its content type set to applications,
 * through the static ShowBuyFullVersion.
 */
using Microsoft.Phone.Tasks;

namespace CatchEggs.Logic
{
    public class MarketPlaceProvider
    {
        internal static void ShowBuyFullVersion()
        {
            var marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
            marketplaceDetailTask.Show();
        }
    }
}
