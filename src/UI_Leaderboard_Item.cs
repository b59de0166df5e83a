/*
 * Fills one leaderboard row from a RankData. Init sets the self highlight, the name and the score,
 * formatting the score as a time in time mode and as a plain number otherwise. SetRank shows
 * exactly one of the four rank markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Leaderboard_Item : MonoBehaviour
{
    public GameObject mFrist;
    public GameObject mSecond;
    public GameObject mThird;
    public GameObject mOther;
    public GameObject mSelf;
    public Text mName;
    public Text mScore;

    public void Init(RankData Tdata)
    {
        // A null RankData leaves the row unchanged.
        if (Tdata != null)
        {
            SetRank(Tdata.mRank);
            mSelf.SetActive(Tdata.mSelf);
            mName.text = Tdata.mName;

            if (Tdata.mType == RankManager.ERankType.eTimeMode)
            {
                mScore.text = Utils.TimeSecondToString(Tdata.mLeagueScore);
            }
            else
            {
                mScore.text = Tdata.mLeagueScore.ToString();
            }
        }
    }

    public void SetRank(int rank)
    {
        if (rank == 1)
        {
            mFrist.SetActive(true);
            mSecond.SetActive(false);
            mThird.SetActive(false);
            mOther.SetActive(false);
        }
        else if (rank == 2)
        {
            mFrist.SetActive(false);
            mSecond.SetActive(true);
            mThird.SetActive(false);
            mOther.SetActive(false);
        }
        else if (rank == 3)
        {
            mFrist.SetActive(false);
            mSecond.SetActive(false);
            mThird.SetActive(true);
            mOther.SetActive(false);
        }
        else
        {
            mFrist.SetActive(false);
            mSecond.SetActive(false);
            mThird.SetActive(false);
            mOther.SetActive(true);
            // Ranks 1 to 3 use their own markers. Any other value, including 0 or a negative
            // number, uses the general marker with the number written into its child text.
            mOther.transform.Find("Rank_text ").GetComponent<Text>().text = rank.ToString();
        }
    }

}
