// Stand-in for the Facebook sign-in service: reaches no server. Logging in always succeeds and
// invites are only counted.
public class FacebookManager
{
    public static FacebookManager instance = new FacebookManager();

    public bool isLoggedIn;
    public int invitesAsked;

    public void LoginToFb()
    {
        isLoggedIn = true;
    }

    public void InviteFriends()
    {
        invitesAsked++;
    }
}
