// Stand-in for the game server's challenges: BOARD challenges between two accounts, kept with the accounts in the server's JSON file.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// One challenge. The starter sent the first run to the challenger; the two then take turns:
    /// the one whose turn it is copies the last run (a miss gives a letter of BOARD) and sends the
    /// next. Five letters, or a give-up, end it with a win and a loss.
    /// </summary>
    public class ServerChallenge
    {
        public int Id { get; set; }
        public long StarterUId { get; set; }
        public string StarterName { get; set; } = string.Empty;
        public long ChallengerUId { get; set; }
        public string ChallengerName { get; set; } = string.Empty;
        /// <summary>Letters of BOARD per side, 0 to 5.</summary>
        public int StarterScore { get; set; }
        public int ChallengerScore { get; set; }
        /// <summary>The number of runs sent so far: 1 after the starter's first.</summary>
        public int Counter { get; set; }
        /// <summary>The account that plays next: it copies Log, then sends its own run.</summary>
        public long TurnUId { get; set; }
        /// <summary>The last run sent, with the character and skin it was run with.</summary>
        public string Log { get; set; } = string.Empty;
        public int LogPlayerId { get; set; }
        public int LogSkinId { get; set; }
        /// <summary>Who took the last letter, at which Counter; 0 before the first letter.</summary>
        public long LastLetterUId { get; set; }
        public int LastLetterCounter { get; set; }
        public bool Ended { get; set; }
        public long WinnerUId { get; set; }
        /// <summary>Whether each side has been told of the end: the side that ended it saw it.</summary>
        public bool StarterTold { get; set; }
        public bool ChallengerTold { get; set; }

        public bool Has(long uid)
        {
            return uid == StarterUId || uid == ChallengerUId;
        }

        public long OtherUId(long uid)
        {
            return uid == StarterUId ? ChallengerUId : StarterUId;
        }
    }

    public partial class ServerData
    {
        public List<ServerChallenge> Challenges { get; set; } = new();
        public int NextChallengeId { get; set; } = 1;
    }

    public partial class Server
    {
        /// <summary>Letters that end a challenge: B, O, A, R, D.</summary>
        public const int BOARD_LETTERS = 5;
        /// <summary>No open challenge of that id with the asking account in it.</summary>
        public const int ERR_NO_CHALLENGE = -1011;
        /// <summary>The challenge waits for the other account.</summary>
        public const int ERR_NOT_YOUR_TURN = -1012;
        /// <summary>The account already gave the result of this turn.</summary>
        public const int ERR_RESPONDED = -1013;

        /// <summary>
        /// The open challenge of uid in which it is uid's turn: OK, or why there is none.
        /// </summary>
        private int FindChallengeOnTurn(long uid, int challengeId, out ServerChallenge challenge)
        {
            challenge = FindOpenChallenge(uid, challengeId);
            if (challenge == null)
            {
                return ERR_NO_CHALLENGE;
            }
            return challenge.TurnUId == uid ? OK : ERR_NOT_YOUR_TURN;
        }

        private ServerChallenge FindOpenChallenge(long uid, int challengeId)
        {
            return Data.Challenges.Find(c => c.Id == challengeId && !c.Ended && c.Has(uid));
        }

        /// <summary>
        /// Starts a challenge of uid against opUid with uid's first run; it is then opUid's turn.
        /// </summary>
        public int CreateChallenge(long uid, long opUid, string log, int playerId, int skinId, out int challengeId)
        {
            int id = 0;
            int code = Request(() =>
            {
                ServerAccount starter = FindAccount(uid);
                ServerAccount challenger = FindAccount(opUid);
                if (starter == null || challenger == null)
                {
                    return ERR_NO_ACCOUNT;
                }
                if (uid == opUid)
                {
                    return ERR_BAD_REQUEST;
                }
                ServerChallenge challenge = new ServerChallenge();
                challenge.Id = Data.NextChallengeId++;
                challenge.StarterUId = starter.UId;
                challenge.StarterName = starter.Name;
                challenge.ChallengerUId = challenger.UId;
                challenge.ChallengerName = challenger.Name;
                challenge.Counter = 1;
                challenge.TurnUId = challenger.UId;
                challenge.Log = log ?? string.Empty;
                challenge.LogPlayerId = playerId;
                challenge.LogSkinId = skinId;
                Data.Challenges.Add(challenge);
                id = challenge.Id;
                return OK;
            });
            challengeId = code < -1000 ? 0 : id;
            return code;
        }

        /// <summary>
        /// uid, whose turn it is, sends its next run; the turn passes to the other account.
        /// </summary>
        public int ContinueChallenge(long uid, int challengeId, string log, int playerId, int skinId)
        {
            return Request(() =>
            {
                ServerChallenge challenge;
                int turn = FindChallengeOnTurn(uid, challengeId, out challenge);
                if (turn != OK)
                {
                    return turn;
                }
                challenge.Log = log ?? string.Empty;
                challenge.LogPlayerId = playerId;
                challenge.LogSkinId = skinId;
                challenge.Counter++;
                challenge.TurnUId = challenge.OtherUId(uid);
                return OK;
            });
        }

        /// <summary>
        /// Hands back an open challenge of uid, with the last run sent (Log).
        /// </summary>
        public int GetChallenge(long uid, int challengeId, out ServerChallenge challenge)
        {
            ServerChallenge found = null;
            int code = Request(() =>
            {
                found = FindOpenChallenge(uid, challengeId);
                return found == null ? ERR_NO_CHALLENGE : OK;
            });
            challenge = code < -1000 ? null : found;
            return code;
        }

        /// <summary>
        /// uid, whose turn it is, failed to copy the last run: a letter for uid, and at five letters
        /// the challenge ends as uid's loss. A give-up ends it as uid's loss at once. One result a turn.
        /// </summary>
        public int RespondResult(long uid, int challengeId, bool giveUp)
        {
            return Request(() =>
            {
                ServerChallenge challenge;
                int turn = FindChallengeOnTurn(uid, challengeId, out challenge);
                if (turn != OK)
                {
                    return turn;
                }
                if (challenge.LastLetterUId == uid && challenge.LastLetterCounter == challenge.Counter)
                {
                    return ERR_RESPONDED;
                }
                int letters;
                if (giveUp)
                {
                    letters = BOARD_LETTERS;
                }
                else
                {
                    if (uid == challenge.StarterUId)
                    {
                        letters = ++challenge.StarterScore;
                    }
                    else
                    {
                        letters = ++challenge.ChallengerScore;
                    }
                    challenge.LastLetterUId = uid;
                    challenge.LastLetterCounter = challenge.Counter;
                }
                if (letters >= BOARD_LETTERS)
                {
                    EndChallenge(challenge, challenge.OtherUId(uid));
                    Tell(challenge, uid);
                }
                return OK;
            });
        }

        private void EndChallenge(ServerChallenge challenge, long winnerUId)
        {
            challenge.Ended = true;
            challenge.WinnerUId = winnerUId;
            ServerAccount winner = FindAccount(winnerUId);
            ServerAccount loser = FindAccount(challenge.OtherUId(winnerUId));
            if (winner != null)
            {
                winner.Win++;
            }
            if (loser != null)
            {
                loser.Lose++;
            }
        }

        private static void Tell(ServerChallenge challenge, long uid)
        {
            if (uid == challenge.StarterUId)
            {
                challenge.StarterTold = true;
            }
            else
            {
                challenge.ChallengerTold = true;
            }
        }

        /// <summary>
        /// The open challenges of uid, oldest first (TurnUId tells whose turn each is), uid's
        /// account for its wins and losses, and the oldest ended challenge that uid has not been
        /// told of (null for none), told now.
        /// </summary>
        public int GetChallenges(long uid, out List<ServerChallenge> challenges, out ServerAccount account, out ServerChallenge ended)
        {
            List<ServerChallenge> list = new List<ServerChallenge>();
            ServerAccount found = null;
            ServerChallenge untold = null;
            int code = Request(() =>
            {
                found = FindAccount(uid);
                if (found == null)
                {
                    return ERR_NO_ACCOUNT;
                }
                list.AddRange(Data.Challenges.FindAll(c => !c.Ended && c.Has(uid)));
                untold = Data.Challenges.Find(c => c.Ended && c.Has(uid) && !(uid == c.StarterUId ? c.StarterTold : c.ChallengerTold));
                if (untold != null)
                {
                    Tell(untold, uid);
                }
                return OK;
            });
            challenges = code < -1000 ? null : list;
            account = code < -1000 ? null : found;
            ended = code < -1000 ? null : untold;
            return code;
        }
    }
}
