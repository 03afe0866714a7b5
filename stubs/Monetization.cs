// Stand-in for Unity's ad service, with no network: a placement is ready once the service is
// initialized, and showing its ad records the placement.
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        public static List<string> shown = new();
        public static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static ShowAdPlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent { placementId = placementId };
    }

    public class ShowAdPlacementContent
    {
        public string placementId;

        public void Show() => Monetization.shown.Add(placementId);
    }
}
