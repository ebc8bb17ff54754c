// Stand-in for the ad service's manager: serves no ad and keeps the requests it was given.
using System.Collections.Generic;

public enum GoogleCallType
{
    REQUESTBANNER,
    REQUESTINTERS
}

public class GoogleAdmobManager
{
    public static GoogleAdmobManager Instance = new GoogleAdmobManager();

    public readonly List<GoogleCallType> requests = new List<GoogleCallType>();

    public void ReuestAD(GoogleCallType callType)
    {
        requests.Add(callType);
    }
}
