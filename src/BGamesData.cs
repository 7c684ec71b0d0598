// Holds the user logged in to bGames, so other scripts can read its id.
public static class BGamesData
{
    public static User bGamesUser;

    public static void SetBGPlayer(User user)
    {
        bGamesUser = user;
    }
}
