/*
 * Sends AppsFlyer rich events for two cases only: a rewarded ad that some provider filled, and a
 * completed purchase. TrackAd ignores every ad type except "Rewarded" and names the event after
 * the first request whose result is AdNotAvailableReason.None. Purchase first lets BaseAnalytics
 * handle the product, then reports af_purchase with the product id, a coarse content type, the
 * invariant-culture price and the currency code. Every Report override is empty, so events routed
 * through them send nothing here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DraneTro.Advertisements;
using UnityEngine;

namespace Assets.game.logic.analytics.appsFlyer
{
    public class AppsFlyerAnalytics : BaseAnalytics
    {
        public override void TrackAd(AdRequestStats stats)
        {
            if (stats.AdType != "Rewarded")
            {
                return;
            }

            // Array.Find returns the first matching request, or null; when no request was filled,
            // nothing is sent.
            var usedRequest = Array.Find(stats.Requests, o => o.Result == AdNotAvailableReason.None);
            if (usedRequest == null)
            {
                return;
            }
            var usedProviderName = usedRequest.Provider.Name;

            // Example: a provider named X gives the event ad_watched_X, sent with an empty
            // parameter dictionary.
            var eventName = $"ad_watched_{usedProviderName}";
            var eventParameters = new Dictionary<string, string>();
            AppsFlyer.trackRichEvent(eventName, eventParameters);
        }

        public override void Purchase(AnalyticsProductInfo product)
        {
            base.Purchase(product);

            try
            {
                var types = new[]
                {
                    "ticket",
                    "knife",
                    "character",
                    "box",
                    "starterpack",
                };
                // The first prefix that ProductAlias starts with becomes the content type. For
                // example, "knife_pack" gives "knife", while an alias matching none, such as
                // "gems_100", is sent whole. No listed prefix starts another, so the order does
                // not change the outcome.
                var productKeyword = Array.Find(types, t => product.ProductAlias.StartsWith(t)) ?? product.ProductAlias;

                var productId = product.ProductId;
                var productName = productKeyword;
                // InvariantCulture keeps the decimal separator a dot, so 1.99 is sent as "1.99"
                // whatever the device locale.
                var priceString = product.LocalizedPrice.ToString(CultureInfo.InvariantCulture);
                var isoCurrencyCode = product.IsoCurrencyCode;

                AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>
                {
                    {"af_content_id", productId},
                    {"af_content_type", productName},
                    {"af_revenue", priceString},
                    {"af_currency", isoCurrencyCode},
                });
            }
            catch (Exception ex)
            {
                // Any failure while building or sending the event is logged and swallowed. The
                // base purchase handling above has already run, and the caller is not interrupted.
                Debug.LogException(ex);
            }
        }

        protected override void Report(string evt)
        {
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2)
        {
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
        }

        protected override void Report(string evt, string p1, string p2)
        {
        }

        protected override void Report(string evt, string p1, int p2)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3)
        {
        }

        protected override void Report(string evt, string p1, string p2, int p3)
        {
        }

        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3, string p4)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3, int p4)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3, AnalyticArg arg1)
        {
        }
    }
}
