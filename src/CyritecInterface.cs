using UnityEngine.Advertisements;

/// <summary>
/// The game's door to the ad service.
/// </summary>
public class CyritecInterface
{
    private static CyritecInterface _instance;

    public static CyritecInterface GetInstance()
    {
        if (_instance == null)
        {
            _instance = new CyritecInterface();
        }
        return _instance;
    }

    /// <summary>
    /// Type 2 is the rewarded video: once it is watched to the end, the gold reward is given.
    /// </summary>
    public void ShowMovie(int type)
    {
        if (type != 2)
        {
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = (ShowResult result) =>
        {
            if (result == ShowResult.Finished)
            {
                GoldMovieUI.Instance.AdAward();
            }
        };
        Advertisement.Show("rewardedVideo", options);
    }
}
