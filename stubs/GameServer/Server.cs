// Stand-in for the game's online server: answers in-process and keeps accounts, player data and leaderboards in a JSON file (DataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// One player account as the server keeps it. Best results are kept per map index (0 = first map);
    /// 0 means no result on that map.
    /// </summary>
    public class ServerAccount
    {
        public long UId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string FBId { get; set; } = string.Empty;
        public string Face { get; set; } = string.Empty;
        public int Win { get; set; }
        public int Lose { get; set; }
        public string PlayerData { get; set; } = string.Empty;
        public List<int> BestScore { get; set; } = new();
        public List<int> BestTime { get; set; } = new();
    }

    /// <summary>
    /// One leaderboard row: Rank counts from 1, 0 for an account without a result on the map.
    /// Value is the score, or the time in seconds.
    /// </summary>
    public class ServerRank
    {
        public long UId { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Rank { get; set; }
        public int Value { get; set; }
    }

    public enum RankMode
    {
        Time,
        Score,
    }

    /// <summary>
    /// Everything the server keeps; written to DataPath as a whole after each request.
    /// </summary>
    public partial class ServerData
    {
        public List<ServerAccount> Accounts { get; set; } = new();
        public long NextUId { get; set; } = 1;
    }

    /// <summary>
    /// Each request reads the file, works on Data and writes it back, so accounts made by one program
    /// run are seen by the next. Return codes: 0 or more succeed, below -1000 fail.
    /// </summary>
    public partial class Server
    {
        public const int OK = 0;
        public const int NEW_ACCOUNT = 1;
        /// <summary>The file could not be read or written: the server is out of reach.</summary>
        public const int ERR_UNREACHABLE = -1001;
        /// <summary>No account with the uid of the request.</summary>
        public const int ERR_NO_ACCOUNT = -1002;
        /// <summary>A name or id the request needs is empty.</summary>
        public const int ERR_BAD_REQUEST = -1003;

        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "server.json");

        private static Server s_instance;
        public static Server Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new Server();
                }
                return s_instance;
            }
        }

        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { WriteIndented = true };

        public ServerData Data { get; private set; }

        /// <summary>
        /// Reads DataPath into Data; a missing file is an empty server. False when the file can't be read.
        /// </summary>
        public bool Load()
        {
            try
            {
                if (File.Exists(DataPath))
                {
                    Data = JsonSerializer.Deserialize<ServerData>(File.ReadAllText(DataPath), s_Options) ?? new ServerData();
                }
                else
                {
                    Data = new ServerData();
                }
                return true;
            }
            catch (Exception)
            {
                Data = null;
                return false;
            }
        }

        public bool Save()
        {
            try
            {
                File.WriteAllText(DataPath, JsonSerializer.Serialize(Data, s_Options));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs one request between a Load and a Save; either failing gives ERR_UNREACHABLE.
        /// </summary>
        public int Request(Func<int> body)
        {
            if (!Load())
            {
                return ERR_UNREACHABLE;
            }
            int code = body();
            if (!Save())
            {
                return ERR_UNREACHABLE;
            }
            return code;
        }

        public ServerAccount FindAccount(long uid)
        {
            return Data.Accounts.Find(a => a.UId == uid);
        }

        public ServerAccount FindAccountByName(string name)
        {
            return Data.Accounts.Find(a => a.Name == name);
        }

        public ServerAccount FindAccountByFB(string fbId)
        {
            return Data.Accounts.Find(a => a.FBId == fbId);
        }

        private ServerAccount NewAccount(string name)
        {
            ServerAccount account = new ServerAccount();
            account.UId = Data.NextUId++;
            account.Name = name;
            Data.Accounts.Add(account);
            return account;
        }

        /// <summary>
        /// Signs in by name: the account of that name, or a new one (NEW_ACCOUNT).
        /// </summary>
        public int SignIn(string name, out ServerAccount account)
        {
            ServerAccount found = null;
            int code = Request(() =>
            {
                if (string.IsNullOrEmpty(name))
                {
                    return ERR_BAD_REQUEST;
                }
                found = FindAccountByName(name);
                if (found != null)
                {
                    return OK;
                }
                found = NewAccount(name);
                return NEW_ACCOUNT;
            });
            account = code < -1000 ? null : found;
            return code;
        }

        /// <summary>
        /// Binds a Facebook id: the account that already has it, else the account uid when it has none
        /// yet, else a new account under the Facebook name (NEW_ACCOUNT).
        /// </summary>
        public int BindFB(long uid, string fbId, string fbName, string face, out ServerAccount account)
        {
            ServerAccount found = null;
            int code = Request(() =>
            {
                if (string.IsNullOrEmpty(fbId))
                {
                    return ERR_BAD_REQUEST;
                }
                int result = OK;
                found = FindAccountByFB(fbId);
                if (found == null)
                {
                    found = FindAccount(uid);
                    if (found == null || !string.IsNullOrEmpty(found.FBId))
                    {
                        found = NewAccount(fbName);
                        result = NEW_ACCOUNT;
                    }
                    found.FBId = fbId;
                }
                found.Face = face;
                return result;
            });
            account = code < -1000 ? null : found;
            return code;
        }

        /// <summary>
        /// Keeps the player data string and the best results, given per map index: per map the higher
        /// score and the lower time (0 is no result).
        /// </summary>
        public int SetPlayerData(long uid, string playerData, IDictionary<int, int> bestScore, IDictionary<int, int> bestTime)
        {
            return Request(() =>
            {
                ServerAccount account = FindAccount(uid);
                if (account == null)
                {
                    return ERR_NO_ACCOUNT;
                }
                account.PlayerData = playerData;
                foreach (KeyValuePair<int, int> pair in bestScore)
                {
                    while (account.BestScore.Count <= pair.Key) account.BestScore.Add(0);
                    if (pair.Value > account.BestScore[pair.Key])
                    {
                        account.BestScore[pair.Key] = pair.Value;
                    }
                }
                foreach (KeyValuePair<int, int> pair in bestTime)
                {
                    while (account.BestTime.Count <= pair.Key) account.BestTime.Add(0);
                    if (pair.Value > 0 && (account.BestTime[pair.Key] == 0 || pair.Value < account.BestTime[pair.Key]))
                    {
                        account.BestTime[pair.Key] = pair.Value;
                    }
                }
                return OK;
            });
        }

        public int GetPlayerData(long uid, out ServerAccount account)
        {
            ServerAccount found = null;
            int code = Request(() =>
            {
                found = FindAccount(uid);
                return found == null ? ERR_NO_ACCOUNT : OK;
            });
            account = code < -1000 ? null : found;
            return code;
        }

        private static int BestOf(ServerAccount account, RankMode mode, int mapIndex)
        {
            List<int> values = mode == RankMode.Time ? account.BestTime : account.BestScore;
            return mapIndex >= 0 && mapIndex < values.Count ? values[mapIndex] : 0;
        }

        /// <summary>
        /// The board of one map: the accounts with a result there (only the asking account and those
        /// whose Facebook id is in fbIds, when fbIds is given), the lowest time or the highest score
        /// first, rows from index start on. own is the asking account's row (Rank 0 without a result),
        /// null when uid has no account.
        /// </summary>
        public int GetLeaderboard(long uid, int mapIndex, RankMode mode, int start, IList<string> fbIds, out List<ServerRank> rows, out ServerRank own)
        {
            List<ServerRank> board = new List<ServerRank>();
            ServerRank self = null;
            int code = Request(() =>
            {
                List<ServerAccount> ranked = new List<ServerAccount>();
                foreach (ServerAccount account in Data.Accounts)
                {
                    if (BestOf(account, mode, mapIndex) <= 0)
                    {
                        continue;
                    }
                    if (fbIds != null && account.UId != uid && !fbIds.Contains(account.FBId))
                    {
                        continue;
                    }
                    ranked.Add(account);
                }
                ranked.Sort((a, b) =>
                {
                    int order = BestOf(a, mode, mapIndex).CompareTo(BestOf(b, mode, mapIndex));
                    if (mode == RankMode.Score)
                    {
                        order = -order;
                    }
                    return order != 0 ? order : a.UId.CompareTo(b.UId);
                });
                for (int i = 0; i < ranked.Count; i++)
                {
                    ServerRank row = new ServerRank { UId = ranked[i].UId, Name = ranked[i].Name, Rank = i + 1, Value = BestOf(ranked[i], mode, mapIndex) };
                    if (row.UId == uid)
                    {
                        self = row;
                    }
                    if (i >= start)
                    {
                        board.Add(row);
                    }
                }
                ServerAccount asking = FindAccount(uid);
                if (self == null && asking != null)
                {
                    self = new ServerRank { UId = asking.UId, Name = asking.Name, Rank = 0, Value = 0 };
                }
                return OK;
            });
            rows = code < -1000 ? null : board;
            own = code < -1000 ? null : self;
            return code;
        }

        /// <summary>
        /// The opponents of uid: every other account, or only those whose Facebook id is in fbIds.
        /// </summary>
        public int GetOpponents(long uid, IList<string> fbIds, out List<ServerAccount> opponents)
        {
            List<ServerAccount> list = new List<ServerAccount>();
            int code = Request(() =>
            {
                foreach (ServerAccount account in Data.Accounts)
                {
                    if (account.UId == uid)
                    {
                        continue;
                    }
                    if (fbIds != null && !fbIds.Contains(account.FBId))
                    {
                        continue;
                    }
                    list.Add(account);
                }
                return OK;
            });
            opponents = code < -1000 ? null : list;
            return code;
        }
    }
}
