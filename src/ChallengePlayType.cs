/// <summary>
/// Challenge play types: eNone is zero, then eStart, eChallenge and eRespond as one to three.
/// </summary>
public enum ChallengePlayType
{
    eNone,
    eStart,
    eChallenge,
    eRespond
}
