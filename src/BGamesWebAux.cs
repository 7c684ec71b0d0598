// Holds the player's bGames points as last loaded from the web server.
public static class BGamesWebAux
{
    /// <summary>
    /// The five counters start at 0 and keep their values until loadPoints or a setter replaces
    /// them.
    /// </summary>
    private static int socialPoints;
    private static int physicalPoints;
    private static int affectivePoints;
    private static int cognitivePoints;
    private static int linguisticPoints;

    /// <summary>
    /// Replaces all five counters in the argument order social, physical, affective, cognitive,
    /// linguistic; e.g. loadPoints(3, 0, 1, 0, 2) makes GetWEB_LinguisticPoints return 2.
    /// </summary>
    public static void loadPoints(int social, int physical, int affective, int cognitive, int linguistic)
    {
        socialPoints = social;
        physicalPoints = physical;
        affectivePoints = affective;
        cognitivePoints = cognitive;
        linguisticPoints = linguistic;
    }

    public static int GetWEB_SocialPoints()
    {
        return socialPoints;
    }

    public static int GetWEB_PhysicalPoints()
    {
        return physicalPoints;
    }

    public static int GetWEB_AffectivePoints()
    {
        return affectivePoints;
    }

    public static int GetWEB_CognitivePoints()
    {
        return cognitivePoints;
    }

    public static int GetWEB_LinguisticPoints()
    {
        return linguisticPoints;
    }

    /// <summary>
    /// Each setter overwrites one counter with no range check, so a negative value is stored as
    /// given.
    /// </summary>
    public static void SetWEB_socialpoints(int points)
    {
        socialPoints = points;
    }

    public static void SetWEB_physicalpoints(int points)
    {
        physicalPoints = points;
    }

    public static void SetWEB_Affectivepoints(int points)
    {
        affectivePoints = points;
    }

    public static void SetWEB_Cognitivepoints(int points)
    {
        cognitivePoints = points;
    }

    public static void SetWEB_Linguisticpoints(int points)
    {
        linguisticPoints = points;
    }
}
