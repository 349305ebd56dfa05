using UnityEngine;

public static class OceanEscapeGooglePlayServices
{
    // from this point we are using google play services

    #region AchievementIDs

    // ACHIEVEMENTS_ID:
    public const string achievement_did_a_triple_dash = "ACHIEVEMENT_ID_PLACEHOLDER";

    #endregion AchievementIDs
}
