// Stand-in for the game's servers (not the real server): the social area's state and answers: other
// players of the world (Server.Others, shared by the areas that list players), chat, mail, friends,
// rankings and inspecting a player.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A hero of another player, as inspecting shows it.</summary>
    public class OtherHero
    {
        public long Id;
        public int TypeId;
        public int Level;
        public int Star;
    }

    /// <summary>Another player of the world: listed, searched, befriended, ranked and inspected.</summary>
    public class OtherPlayer
    {
        public long Id;
        public string Name;
        public int Level;
        public int Vip;
        public int Power;
        public int Face;
        public bool Online;
        public List<OtherHero> Heroes = new List<OtherHero>();
    }

    /// <summary>A mail in the player's box; Items are (item type id, amount) pairs, at most 5.</summary>
    public class Mail
    {
        public long Id;
        public string Sender;
        public string Title;
        public string Content;
        public int SendTime;
        public int Money;
        public int Emoney;
        public List<KeyValuePair<int, int>> Items = new List<KeyValuePair<int, int>>();

        public bool HasAttachment { get { return Money > 0 || Emoney > 0 || Items.Count > 0; } }
    }

    public partial class Server
    {
        /// <summary>The other players of the world.</summary>
        public readonly List<OtherPlayer> Others = new List<OtherPlayer>
        {
            new OtherPlayer { Id = 20001, Name = "Guan Yu", Level = 42, Vip = 3, Power = 52000, Face = 2, Online = true,
                Heroes = { new OtherHero { Id = 30001, TypeId = HeroType1, Level = 40, Star = 3 }, new OtherHero { Id = 30002, TypeId = HeroType2, Level = 38, Star = 2 } } },
            new OtherPlayer { Id = 20002, Name = "Zhang Fei", Level = 38, Vip = 1, Power = 41000, Face = 3, Online = true },
            new OtherPlayer { Id = 20003, Name = "Zhao Yun", Level = 35, Vip = 0, Power = 36000, Face = 4, Online = false },
            new OtherPlayer { Id = 20004, Name = "Ma Chao", Level = 27, Vip = 2, Power = 24000, Face = 5, Online = true },
            new OtherPlayer { Id = 20005, Name = "Huang Zhong", Level = 45, Vip = 4, Power = 58000, Face = 6, Online = true },
            new OtherPlayer { Id = 20006, Name = "Lu Bu", Level = 50, Vip = 6, Power = 75000, Face = 7, Online = false,
                Heroes = { new OtherHero { Id = 30011, TypeId = HeroType2, Level = 50, Star = 5 }, new OtherHero { Id = 30012, TypeId = HeroType1, Level = 48, Star = 4 } } },
            new OtherPlayer { Id = 20007, Name = "Sun Ce", Level = 25, Vip = 1, Power = 22000, Face = 8, Online = true },
            new OtherPlayer { Id = 20008, Name = "Zhou Yu", Level = 24, Vip = 0, Power = 21000, Face = 9, Online = true },
            new OtherPlayer { Id = 20009, Name = "Lu Meng", Level = 23, Vip = 0, Power = 20000, Face = 10, Online = true },
            new OtherPlayer { Id = 20010, Name = "Gan Ning", Level = 22, Vip = 2, Power = 19000, Face = 11, Online = true },
        };

        // Hero types of the other players' heroes (dict_generals_type ids).
        public const int HeroType1 = 101030;
        public const int HeroType2 = 102020;

        public OtherPlayer FindOther(long id)
        {
            return Others.Find(o => o.Id == id);
        }

        public OtherPlayer FindOther(string name)
        {
            return Others.Find(o => o.Name == name);
        }

        /// <summary>Sends a message to every connected client.</summary>
        public void Broadcast(short msgId, MsgWriter body)
        {
            lock (m_sessions)
            {
                foreach (GameSession s in m_sessions)
                {
                    s.Push(msgId, body);
                }
            }
        }

        /// <summary>A new mail arrives in the player's box; the client is told at once (a mail list
        /// row of it).</summary>
        public void Deliver(Mail m)
        {
            lock (Player)
            {
                Player.Mails.Add(m);
            }
            Broadcast(GameSession.MSG_MAIL_BRIEF_LIST, GameSession.MailRows(new List<Mail> { m }, 0, 1, true));
        }

        /// <summary>Another player asks to be the player's friend; the client is told (relation op 9
        /// aimed at the player).</summary>
        public void Apply(OtherPlayer from)
        {
            lock (Player)
            {
                // The newest application first.
                Player.Applications.Remove(from.Id);
                Player.Applications.Insert(0, from.Id);
            }
            MsgWriter w = new MsgWriter().Byte(9).Byte(0).Fixed(from.Name, GameSession.NameSize).Int64(Player.Id);
            w.Int(from.Face).Int(from.Level).Int(from.Vip).Byte(from.Online ? 1 : 0).Byte(0).Byte(0).Byte(0).Int(0).Int(from.Power);
            Broadcast(GameSession.MSG_USER_RELATION_OPT, w);
        }

        /// <summary>Another player accepts the player's application: they are friends, and the client is
        /// told (relation op 1, a friend). False when the player had not asked.</summary>
        public bool Accept(OtherPlayer by)
        {
            lock (Player)
            {
                if (!Player.Applied.Remove(by.Id))
                {
                    return false;
                }
                Player.Friends.Add(new Friend { Id = by.Id });
            }
            MsgWriter w = new MsgWriter().Byte(1).Byte(0).Fixed(by.Name, GameSession.NameSize).Int64(by.Id);
            w.Int(by.Face).Int(by.Level).Int(by.Vip).Byte(by.Online ? 1 : 0).Byte(0).Byte(0).Byte(0).Int(0).Int(by.Power);
            Broadcast(GameSession.MSG_USER_RELATION_OPT, w);
            return true;
        }

        /// <summary>The player's friends and blacklist are changed elsewhere (on another device): only
        /// a test calls this, to leave a list full or empty, then to put it back. Each player gone from
        /// a list and each one new in the blacklist is told as the relation's answers tell it (ops 2
        /// and 1), then the friends as the friend list's answer.</summary>
        public void SetRelations(List<Friend> friends, List<long> black)
        {
            List<Friend> gone;
            List<long> unblocked, blocked;
            friends = new List<Friend>(friends);
            black = new List<long>(black);
            lock (Player)
            {
                gone = Player.Friends.FindAll(f => !friends.Exists(n => n.Id == f.Id));
                unblocked = Player.Black.FindAll(b => !black.Contains(b));
                blocked = black.FindAll(b => !Player.Black.Contains(b));
                Player.Friends.Clear();
                Player.Friends.AddRange(friends);
                Player.Black.Clear();
                Player.Black.AddRange(black);
            }
            foreach (Friend f in gone)
                Broadcast(GameSession.MSG_USER_RELATION_OPT, GameSession.RelationInfo(new MsgWriter(), 2, 0, FindOther(f.Id), f));
            foreach (long b in unblocked)
                Broadcast(GameSession.MSG_USER_RELATION_OPT, GameSession.RelationInfo(new MsgWriter(), 2, 1, FindOther(b), null));
            foreach (long b in blocked)
                Broadcast(GameSession.MSG_USER_RELATION_OPT, GameSession.RelationInfo(new MsgWriter(), 1, 1, FindOther(b), null));
            foreach (MsgWriter w in GameSession.RelationList(0, string.Empty, friends.ConvertAll(f => FindOther(f.Id)).FindAll(o => o != null), o => friends.Find(f => f.Id == o.Id)))
                Broadcast(GameSession.MSG_QUERY_USER_RELATION, w);
        }

        /// <summary>Another player speaks: a line in a channel (1 world, 3 private, 5 friend: to the
        /// player), as the client receives it from the world.</summary>
        public void Say(OtherPlayer from, byte channel, string text)
        {
            long to = channel == GameSession.CHAT_PRIVATE || channel == GameSession.CHAT_FRIEND ? Player.Id : 0;
            Broadcast(GameSession.MSG_CHATBROADCAST, GameSession.ChatLine(channel, from.Id, to, from.Face, from.Level, from.Vip, from.Name, text));
        }

        /// <summary>A notice of the world (channel 4, from no player): it scrolls across the notice bar
        /// (nBroadCastTwist) and is listed on the chat's system page (nChatTwist, nShowLine 1).</summary>
        public void Notice(string text)
        {
            Broadcast(GameSession.MSG_CHATBROADCAST, GameSession.ChatLine(GameSession.CHAT_NOTICE, 0, 0, 0, 0, 0, string.Empty, text, 1));
        }

        /// <summary>The court sets the player's title and its progress (prestige, days online in a
        /// row); the client is told (the title's and the prestige's attribute changes, the days online,
        /// the progress).</summary>
        public void SetTitle(int title, int exp, int days)
        {
            lock (Player)
            {
                Player.Title = title;
                Player.TitleExp = exp;
                Player.DaysOnline = days;
            }
            Broadcast(GameSession.MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(GameSession.ATTRIB_TITLE).Int(title));
            Broadcast(GameSession.MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(GameSession.ATTRIB_TITLE_STATE_EXP).Int(exp));
            Broadcast(GameSession.MSG_QUERY_USER_ACHIEVEMENT, GameSession.Achievements(Player));
            Broadcast(GameSession.MSG_TITLE, GameSession.TitleProgress(Player));
        }

        /// <summary>The court sets the player's level; each client hears it as a level change: the
        /// functions a higher level opens, then the level; after a lower level, the whole list of
        /// open functions again (those of the higher level close).</summary>
        public void SetLevel(int level)
        {
            lock (Player)
            {
                int old = Player.Level;
                lock (m_sessions)
                {
                    foreach (GameSession s in m_sessions)
                    {
                        Player.Level = old;
                        try
                        {
                            s.ChangeLevel(level);
                        }
                        catch (Exception e)
                        {
                            Log("tcp: level " + level + ": " + e.Message);
                        }
                    }
                }
                Player.Level = level;
            }
        }

        /// <summary>The court sets the player's title privileges (title_right_extention ids); the
        /// client is told (the privileges held).</summary>
        public void SetTitleRights(params int[] ids)
        {
            lock (Player)
            {
                Player.TitleRights.Clear();
                Player.TitleRights.AddRange(ids);
            }
            Broadcast(GameSession.MSG_QUERY_TITLE_RIGHT, GameSession.TitleRightList(Player));
        }
    }

    public partial class GameSession
    {
        public const short MSG_CHATSEND = 1403;
        public const short MSG_CHATBROADCAST = 1404;
        public const short MSG_TIP_INFO = 1425;

        // Chat channels (CommonDefine.CHAT_CHANNEL_TYPE).
        public const byte CHAT_WORLD = 1;
        public const byte CHAT_ARMY = 2;
        public const byte CHAT_PRIVATE = 3;
        public const byte CHAT_NOTICE = 4;
        public const byte CHAT_FRIEND = 5;

        // stTipInfoOpt codes the client handles: 1 the addressee of a chat does not exist (or is offline).
        const int TIP_CHAT_USER_NOT_EXIST = 1;

        internal void Push(short msgId, MsgWriter body)
        {
            try
            {
                Send(msgId, body);
            }
            catch (Exception e)
            {
                m_server.Log("tcp: push " + msgId + ": " + e.Message);
            }
        }

        // stChatBroadcast, in its field order.
        internal static MsgWriter ChatLine(byte channel, long from, long to, int face, int level, int vip, string name, string text, int twist = 0)
        {
            MsgWriter w = new MsgWriter();
            w.Byte(channel).Int64(from).Int64(to);
            w.Int(face);
            w.Int(0).Int(0);                // nNoticeType, nServiceFlag
            w.Int(level).Int(vip);
            w.Int(twist).Int(twist).Int(twist); // nBroadCastTwist, nChatTwist, nShowLine
            w.Fixed(name, NameSize);
            w.Fixed(string.Empty, NameSize); // strCorpsName
            w.LowStr(text);
            return w;
        }

        // CMsgChatSend: byte channel, name[16] (the addressee of a private or friend line), text.
        // A world line goes to everyone; a corps line back to its sender, a member of a corps (the
        // corps' other members are not on line here), none for a player in no corps; a private or
        // friend line goes to its addressee and back to its sender; an addressee who is not there
        // (unknown, or offline for friend chat) gets tip code 1.
        [Handles(MSG_CHATSEND)]
        void OnChatSend(MsgReader r)
        {
            byte channel = r.Byte();
            string name = r.Fixed(NameSize);
            string text = r.LowStr();
            Player p = m_server.Player;
            if (channel == CHAT_WORLD)
            {
                m_server.Broadcast(MSG_CHATBROADCAST, ChatLine(channel, p.Id, 0, p.Face, p.Level, p.Vip, p.Name, text));
                return;
            }
            if (channel == CHAT_ARMY)
            {
                if (p.CorpsId != 0)
                    Send(MSG_CHATBROADCAST, ChatLine(channel, p.Id, 0, p.Face, p.Level, p.Vip, p.Name, text));
                else
                    m_server.Log("tcp: corps line of a player in no corps: refused");
                return;
            }
            OtherPlayer to = m_server.FindOther(name);
            if (to == null || (channel == CHAT_FRIEND && !to.Online))
            {
                Send(MSG_TIP_INFO, new MsgWriter().Byte(0).Int(TIP_CHAT_USER_NOT_EXIST).Int(0));
                return;
            }
            p.ChatSent.Add(new KeyValuePair<long, string>(to.Id, text));
            Send(MSG_CHATBROADCAST, ChatLine(channel, p.Id, to.Id, p.Face, p.Level, p.Vip, p.Name, text));
        }

        public const short MSG_MAIL_OPT = 1410;
        public const short MSG_MAIL_BRIEF_LIST = 1411;
        public const short MSG_MAIL_INFO = 1412;
        public const short MSG_MAIL_ONE_KEY_INFO = 1458;
        const int MailTitleSize = 31;
        const int MailRowsPerFrame = 12;

        // CMsgMailOpt sub 0: the mail list, stMailList batches (nDataAddition, ucEndFlag, rows of
        // id, icon item type, send time, receive time, sender[16], title[31]).
        [Handles(MSG_MAIL_OPT, 0)]
        void OnMailList(MsgReader r)
        {
            List<Mail> mails = m_server.Player.Mails;
            int at = 0;
            do
            {
                int n = Math.Min(MailRowsPerFrame, mails.Count - at);
                Send(MSG_MAIL_BRIEF_LIST, MailRows(mails, at, n, at + n >= mails.Count));
                at += n;
            }
            while (at < mails.Count);
        }

        internal static MsgWriter MailRows(List<Mail> mails, int at, int n, bool end)
        {
            MsgWriter w = new MsgWriter().Int(0).Byte(end ? 1 : 0).Byte(n);
            for (int i = at; i < at + n; i++)
            {
                Mail m = mails[i];
                w.Int64(m.Id).Int(m.Items.Count > 0 ? m.Items[0].Key : 0).Int(m.SendTime).Int(m.SendTime);
                w.Fixed(m.Sender, NameSize).Fixed(m.Title, MailTitleSize);
            }
            return w;
        }

        // Sub 1: one mail's content, stMailInfo. An id not in the box gets no answer (the client
        // drops details of mails it does not list).
        [Handles(MSG_MAIL_OPT, 1)]
        void OnMailRead(MsgReader r)
        {
            r.Byte();
            long id = r.Int64();
            Mail m = m_server.Player.Mails.Find(x => x.Id == id);
            if (m == null)
            {
                return;
            }
            MsgWriter w = new MsgWriter().Int64(m.Id).Int(m.Money).Int(m.Emoney).Int(0);
            for (int i = 0; i < 5; i++)
            {
                w.Int(i < m.Items.Count ? m.Items[i].Key : 0).Int(i < m.Items.Count ? m.Items[i].Value : 0);
            }
            w.Int(m.SendTime).Int(m.SendTime).Int(0);
            w.Fixed(m.Sender, NameSize).Fixed(m.Title, MailTitleSize).LowStr(m.Content);
            Send(MSG_MAIL_INFO, w);
        }

        // Sub 2: take one mail's attachment: it goes into the bag and the mail is gone; sub 3:
        // delete one mail. stMailOpt answers (act, mail id); an id not in the box gets no answer.
        [Handles(MSG_MAIL_OPT, 2)]
        [Handles(MSG_MAIL_OPT, 3)]
        void OnMailTakeOrDelete(MsgReader r)
        {
            byte act = r.Byte();
            long id = r.Int64();
            Player p = m_server.Player;
            Mail m = p.Mails.Find(x => x.Id == id);
            if (m == null)
            {
                return;
            }
            if (act == 2)
            {
                TakeAttachment(m);
            }
            p.Mails.Remove(m);
            Send(MSG_MAIL_OPT, new MsgWriter().Byte(act).Int64(id));
        }

        // Sub 4: take every attachment at once; the mails that had one are gone. stOneKeyMailInfo
        // lists what was taken (award type: the coins and gold together, then each item type;
        // amount, 0).
        [Handles(MSG_MAIL_OPT, 4)]
        void OnMailTakeAll(MsgReader r)
        {
            Player p = m_server.Player;
            List<KeyValuePair<int, int>> taken = new List<KeyValuePair<int, int>>();
            int money = 0, emoney = 0;
            foreach (Mail m in p.Mails.FindAll(x => x.HasAttachment))
            {
                money += m.Money;
                emoney += m.Emoney;
                taken.AddRange(m.Items);
                TakeAttachment(m);
                p.Mails.Remove(m);
            }
            if (emoney > 0)
                taken.Insert(0, new KeyValuePair<int, int>(AWARD_EMONEY, emoney));
            if (money > 0)
                taken.Insert(0, new KeyValuePair<int, int>(AWARD_MONEY, money));
            MsgWriter w = new MsgWriter().Byte(taken.Count);
            foreach (KeyValuePair<int, int> t in taken)
            {
                w.Int(t.Key).Int(t.Value).Int(0);
            }
            Send(MSG_MAIL_ONE_KEY_INFO, w);
        }

        // An attachment's money goes to the player, its items into the bag (Items.cs), which tells
        // the client of each new or grown stack.
        void TakeAttachment(Mail m)
        {
            ChangeMoney(m.Money);
            ChangeEmoney(m.Emoney);
            foreach (KeyValuePair<int, int> item in m.Items)
            {
                GiveItem(item.Key, item.Value);
            }
        }

        public const short MSG_QUERY_FRIEND_APPLY_LIST = 1060;
        public const short MSG_USER_RELATION_OPT = 1414;
        public const short MSG_QUERY_USER_RELATION = 1415;
        public const short MSG_QUERY_USER_INFO = 1416;
        public const short MSG_QUERY_RECOMMEND = 1461;

        // stUserRelationOpt.TYPE (the request's and the answer's first byte).
        const byte REL_ADD = 1, REL_DEL = 2, REL_GIVE = 5, REL_GIVE_ALL = 6, REL_DRAW = 7, REL_DRAW_ALL = 8,
            REL_APPLY = 9, REL_APPLY_FAIL_FULL = 10, REL_ADD_FAIL = 12, REL_QUERY_APPLY = 13, REL_AGREE_ALL = 14,
            REL_REFUSE_ALL = 15, REL_BLACK_CLEAR = 17, REL_ADD_ALREADY_BLACK = 18, REL_AGREE = 19, REL_REFUSE = 20;
        // Relation types: 0 friend, 1 blacklist.
        const byte REL_FRIEND = 0, REL_BLACK = 1;
        const int RelationRowsPerFrame = 18;
        // Stamina a friend's gift gives (config row 182, data 1).
        const int FriendStaminaGift = 1;

        // stUserRelationInfo of another player, as the relation answers and list rows carry it.
        internal static MsgWriter RelationInfo(MsgWriter w, byte op, byte rel, OtherPlayer o, Friend f)
        {
            w.Byte(op).Byte(rel).Fixed(o != null ? o.Name : string.Empty, NameSize).Int64(o != null ? o.Id : 0);
            w.Int(o != null ? o.Face : 0).Int(o != null ? o.Level : 0).Int(o != null ? o.Vip : 0);
            w.Byte(o != null && o.Online ? 1 : 0).Byte(0);
            w.Byte(f != null ? f.Given : 0).Byte(f != null ? f.Waiting : 0);
            w.Int(0).Int(o != null ? o.Power : 0);
            return w;
        }

        void SendRelation(byte op, byte rel, OtherPlayer o, Friend f = null)
        {
            Send(MSG_USER_RELATION_OPT, RelationInfo(new MsgWriter(), op, rel, o, f));
        }

        // A list of players as stUserRelationList (relation type, end flag, name, rows), in frames.
        void SendRelationList(short msgId, byte rel, string name, List<OtherPlayer> list, Func<OtherPlayer, Friend> friendOf)
        {
            foreach (MsgWriter w in RelationList(rel, name, list, friendOf))
            {
                Send(msgId, w);
            }
        }

        internal static List<MsgWriter> RelationList(byte rel, string name, List<OtherPlayer> list, Func<OtherPlayer, Friend> friendOf)
        {
            List<MsgWriter> frames = new List<MsgWriter>();
            int at = 0;
            do
            {
                int n = Math.Min(RelationRowsPerFrame, list.Count - at);
                MsgWriter w = new MsgWriter().Byte(rel).Byte(at + n >= list.Count ? 1 : 0).Fixed(name, NameSize).Byte(n);
                for (int i = at; i < at + n; i++)
                {
                    RelationInfo(w, 0, rel, list[i], friendOf(list[i]));
                }
                frames.Add(w);
                at += n;
            }
            while (at < list.Count);
            return frames;
        }

        List<OtherPlayer> OthersOf(List<long> ids)
        {
            List<OtherPlayer> list = new List<OtherPlayer>();
            foreach (long id in ids)
            {
                OtherPlayer o = m_server.FindOther(id);
                if (o != null)
                {
                    list.Add(o);
                }
            }
            return list;
        }

        // CMsgQueryUserRelationListOpt: byte relation type: the friends or the blacklist.
        [Handles(MSG_QUERY_USER_RELATION)]
        void OnRelationList(MsgReader r)
        {
            byte rel = r.Byte();
            Player p = m_server.Player;
            if (rel == REL_BLACK)
            {
                SendRelationList(MSG_QUERY_USER_RELATION, rel, string.Empty, OthersOf(p.Black), o => null);
                return;
            }
            SendRelationList(MSG_QUERY_USER_RELATION, REL_FRIEND, string.Empty, OthersOf(p.Friends.ConvertAll(f => f.Id)), o => p.FindFriend(o.Id));
        }

        // CMsgQueryUserInfo: name[16]: the players whose names hold it (not the player).
        [Handles(MSG_QUERY_USER_INFO)]
        void OnSearchPlayer(MsgReader r)
        {
            string name = r.Fixed(NameSize);
            Player p = m_server.Player;
            List<OtherPlayer> found = m_server.Others.FindAll(o => name.Length > 0 && o.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
            SendRelationList(MSG_QUERY_USER_INFO, REL_FRIEND, name, found, o => p.FindFriend(o.Id));
        }

        // CMsgQueryRecommend: online players who are neither friends nor blocked. stQueryRecommend.
        [Handles(MSG_QUERY_RECOMMEND)]
        void OnRecommend(MsgReader r)
        {
            Player p = m_server.Player;
            List<OtherPlayer> list = m_server.Others.FindAll(o => o.Online && p.FindFriend(o.Id) == null && !p.Black.Contains(o.Id));
            MsgWriter w = new MsgWriter().Byte(list.Count);
            foreach (OtherPlayer o in list)
            {
                w.Fixed(o.Name, NameSize).Int64(o.Id).Int(o.Face).Int(o.Level).Int(o.Vip).Byte(1);
            }
            Send(MSG_QUERY_RECOMMEND, w);
        }

        // CMsgUserRelationOpt: byte op, byte relation type, name[16], long id, 3 ints. Each op
        // changes the player's relations and answers with stUserRelationInfo (op, the other player).
        [Handles(MSG_USER_RELATION_OPT)]
        void OnRelationOpt(MsgReader r)
        {
            byte op = r.Byte();
            byte rel = r.Byte();
            string name = r.Fixed(NameSize);
            long id = r.Int64();
            Player p = m_server.Player;
            Rival rival = m_server.Rivals.Find(x => x.Name == name);       // an arena rival, asked by his card
            OtherPlayer o = id != 0 ? m_server.FindOther(id) : m_server.FindOther(name) ?? (rival != null ? rival.AsOther() : null);
            switch (op)
            {
                case REL_QUERY_APPLY:
                {
                    List<OtherPlayer> list = OthersOf(p.Applications);
                    MsgWriter w = new MsgWriter().Int(list.Count).Byte(1);
                    foreach (OtherPlayer a in list)
                    {
                        w.Int64(a.Id).Int(a.Face).Int(a.Level).Int(a.Vip).Int(Player.UnixNow()).Int(a.Online ? 1 : 0).Fixed(a.Name, NameSize);
                    }
                    Send(MSG_QUERY_FRIEND_APPLY_LIST, w);
                    return;
                }
                case REL_APPLY:
                    // Refused: not a player of the world nor an arena rival (12), in the player's blacklist (18),
                    // already a friend or already asked (10).
                    if (o == null)
                    {
                        SendRelation(REL_ADD_FAIL, REL_FRIEND, null);
                    }
                    else if (p.Black.Contains(o.Id))
                    {
                        SendRelation(REL_ADD_ALREADY_BLACK, REL_FRIEND, o);
                    }
                    else if (p.FindFriend(o.Id) != null || p.Applied.Contains(o.Id))
                    {
                        SendRelation(REL_APPLY_FAIL_FULL, REL_FRIEND, o);
                    }
                    else
                    {
                        p.Applied.Add(o.Id);
                        SendRelation(REL_APPLY, REL_FRIEND, o);
                    }
                    return;
                case REL_AGREE:
                case REL_REFUSE:
                    if (o != null && p.Applications.Remove(o.Id) && op == REL_AGREE && p.FindFriend(o.Id) == null)
                    {
                        p.Friends.Add(new Friend { Id = o.Id });
                    }
                    SendRelation(op, REL_FRIEND, o);
                    return;
                case REL_AGREE_ALL:
                case REL_REFUSE_ALL:
                    foreach (long a in p.Applications)
                    {
                        if (op == REL_AGREE_ALL && p.FindFriend(a) == null)
                        {
                            p.Friends.Add(new Friend { Id = a });
                        }
                    }
                    p.Applications.Clear();
                    SendRelation(op, REL_FRIEND, null);
                    return;
                case REL_DEL:
                    if (rel == REL_BLACK)
                    {
                        p.Black.Remove(id);
                    }
                    else
                    {
                        p.Friends.RemoveAll(f => f.Id == id);
                    }
                    SendRelation(op, rel, o);
                    return;
                case REL_BLACK_CLEAR:
                    p.Black.Clear();
                    SendRelation(op, REL_BLACK, null);
                    return;
                case REL_ADD:
                    // Blocking a player: a friend stops being one.
                    if (o == null)
                    {
                        SendRelation(REL_ADD_FAIL, rel, null);
                    }
                    else if (p.Black.Contains(o.Id))
                    {
                        SendRelation(REL_ADD_ALREADY_BLACK, rel, o);
                    }
                    else
                    {
                        p.Black.Add(o.Id);
                        p.Friends.RemoveAll(f => f.Id == o.Id);
                        SendRelation(REL_ADD, REL_BLACK, o);
                    }
                    return;
                case REL_GIVE:
                case REL_GIVE_ALL:
                    // Stamina to one friend or to every friend not yet given to today.
                    foreach (Friend f in p.Friends)
                    {
                        if ((op == REL_GIVE_ALL || f.Id == id) && f.Given == 0)
                        {
                            f.Given = 1;
                        }
                    }
                    SendRelation(op, REL_FRIEND, o);
                    return;
                case REL_DRAW:
                case REL_DRAW_ALL:
                {
                    // Stamina waiting from one friend or from all: it goes to the player; the answer
                    // carries the amount collected (in the VIP field, as the client reads it).
                    int got = 0;
                    foreach (Friend f in p.Friends)
                    {
                        if ((op == REL_DRAW_ALL || f.Id == id) && f.Waiting == 1)
                        {
                            f.Waiting = 2;
                            got += FriendStaminaGift;
                        }
                    }
                    p.Strength += got;
                    if (got > 0)
                    {
                        SendAttrib(ATTRIB_STRENGTH, got);
                    }
                    MsgWriter w = new MsgWriter().Byte(op).Byte(REL_FRIEND).Fixed(o != null ? o.Name : string.Empty, NameSize).Int64(id);
                    w.Int(0).Int(0).Int(got).Byte(0).Byte(0).Byte(0).Byte(0).Int(0).Int(0);
                    Send(MSG_USER_RELATION_OPT, w);
                    return;
                }
                default:
                    m_server.Log("tcp: message " + MSG_USER_RELATION_OPT + " op " + op + " not answered");
                    return;
            }
        }

        const int RankRowsPerFrame = 6;
        const byte RANK_FORCE = 1, RANK_LEVEL = 2, RANK_TREASURE = 3, RANK_GONG_XUN = 4, RANK_STARS = 5, RANK_ARENA = 6;
        const byte RANK_ZHEN_FA = 13, RANK_HONOR_LAND = 14, RANK_HONOR_CLOUD = 19, RANK_PARTNER = 28, RANK_AWAKE_POINTS = 30;
        const byte RANK_LEAGUE_BRONZE = 23;

        // A board's row: the player ranked, the board's value (and second value) and, on the arena
        // board, the place the arena gives him (0: his place in the board's order).
        class RankRow
        {
            public OtherPlayer Who;
            public int Value, Value2, Place;
        }

        // CMsgQueryRankRec: byte board. stRankList: those the board ranks, in order of its own value
        // (RankLineCell and RankMainPanel read it): power (1) and level (2) of the world's players and
        // the player; the arena's players by the arena's ranks, with their power (6); each player's
        // strongest hero by its power, with its type (28); the league's players of the player's group
        // by their points, with a hero's type for face and its star (23-27); the boards whose value
        // only the player's record keeps rank him alone once he has it: the treasure's furthest floor
        // (3), his title and merit (4), his stages' stars (5), his formation's power (13), his honor in
        // each war area (14-19), the awake box's points (30: its points event, 5901). Then the
        // player's place (0: not ranked), rows of (rank, value, value2, id, face, level, corps
        // members, corps limit, name[16], corps[16], 3 heroes (id, type, face, level, rank)), in frames.
        [Handles(MSG_QUERY_RANK_REC)]
        void OnRankQuery(MsgReader r)
        {
            byte board = r.Byte();
            if (board == RANK_CORPS_FORCE)
            {
                SendCorpsForceBoard();
                return;
            }
            Player p = m_server.Player;
            OtherPlayer me = new OtherPlayer { Id = p.Id, Name = p.Name, Level = p.Level, Vip = p.Vip, Face = p.Face, Power = p.Power };
            List<RankRow> rows = new List<RankRow>();
            Action<OtherPlayer, int, int> add = (o, value, value2) => rows.Add(new RankRow { Who = o, Value = value, Value2 = value2 });
            // The league's players all stand in the player's group: the other groups' boards are empty.
            bool arena = board == RANK_ARENA, league = board - RANK_LEAGUE_BRONZE + 1 == p.LeagueGroup;
            int own = 0;
            if (arena || league)
            {
                Rival self = new Rival { Id = p.Id, Name = p.Name, Level = p.Level, Lookface = p.Face, Rank = p.ArenaRank };
                foreach (long id in arena ? ArenaLineup(p) : new[] { p.LeagueTeams[9], p.LeagueTeams[10], p.LeagueTeams[11] })
                    if (OwnFighter(p, id) != null)
                        self.Heroes.Add(OwnFighter(p, id));
                foreach (Rival x in new List<Rival>(m_server.Rivals) { self })
                {
                    Fighter first = x.Heroes.Count > 0 ? x.Heroes[0] : new Fighter { Star = 0 };
                    OtherPlayer o = x.AsOther();
                    o.Face = arena ? x.Lookface : first.TypeId;
                    // A rival's league points as the league's rival list gives them (Battle.cs).
                    if (arena)
                        add(o, x == self ? OwnPower(p) : x.Power, 0);
                    else
                        add(o, x == self ? p.LeagueScore : x.LeagueScore, first.Star);
                    rows[rows.Count - 1].Place = arena ? x.Rank : 0;
                }
            }
            else if (board == RANK_PARTNER)
            {
                Hero best = p.Heroes.Count > 0 ? p.Heroes[0] : null;
                foreach (Hero h in p.Heroes)
                    if (HeroForce(p, h) > HeroForce(p, best))
                        best = h;
                if (best != null)
                {
                    me.Heroes.Add(new OtherHero { Id = best.Id, TypeId = best.TypeId, Level = best.Level, Star = best.Star });
                    add(me, HeroForce(p, best), best.TypeId);
                }
                // Another player's hero has the force his card gives it (1423: his power shared among his heroes).
                foreach (OtherPlayer o in m_server.Others)
                    if (o.Heroes.Count > 0)
                        add(o, o.Power / o.Heroes.Count, o.Heroes[0].TypeId);
            }
            else if (board == RANK_FORCE || board == RANK_LEVEL)
            {
                foreach (OtherPlayer o in new List<OtherPlayer>(m_server.Others) { me })
                    add(o, board == RANK_FORCE ? o.Power : o.Level, 0);
            }
            else if (board == RANK_TREASURE)
                own = p.TreasureBest;
            else if (board == RANK_GONG_XUN)
                own = p.Title;
            else if (board == RANK_STARS)
                foreach (int stars in p.StageStars.Values)
                    own += stars;
            else if (board == RANK_ZHEN_FA)
                foreach (long id in p.Phalanx.Values)
                    own += p.FindHero(id) != null ? HeroForce(p, p.FindHero(id)) : 0;
            else if (board >= RANK_HONOR_LAND && board <= RANK_HONOR_CLOUD)
                own = p.AreaHonor[board - RANK_HONOR_LAND];
            else if (board == RANK_AWAKE_POINTS && p.Events.Exists(e => e.Id == 5901))
                own = p.Events.Find(e => e.Id == 5901).Data;
            if (own > 0)
                add(me, own, board == RANK_GONG_XUN ? p.GongXunRank : 0);
            rows.Sort((a, b) => board == RANK_ARENA ? a.Place.CompareTo(b.Place) : b.Value.CompareTo(a.Value));
            for (int i = 0; i < rows.Count; i++)
                if (rows[i].Place == 0)
                    rows[i].Place = i + 1;
            RankRow mineRow = rows.Find(x => x.Who.Id == p.Id);
            int mine = mineRow != null ? mineRow.Place : 0;
            int at = 0;
            do
            {
                int n = Math.Min(RankRowsPerFrame, rows.Count - at);
                MsgWriter w = new MsgWriter().Byte(board).Int(0).Int(0).Byte(at + n >= rows.Count ? 1 : 0).Int(mine).Int(mine).Byte(n);
                for (int i = at; i < at + n; i++)
                {
                    OtherPlayer o = rows[i].Who;
                    w.Int(rows[i].Place).Int(rows[i].Value).Int(rows[i].Value2).Int64(o.Id).Int(o.Face).Int(o.Level).Int(0).Int(0);
                    w.Fixed(o.Name, NameSize).Fixed(string.Empty, NameSize);
                    for (int h = 0; h < 3; h++)
                    {
                        OtherHero hero = h < o.Heroes.Count ? o.Heroes[h] : null;
                        w.Int64(hero != null ? hero.Id : 0).Int(hero != null ? hero.TypeId : 0).Int(0).Int(hero != null ? hero.Level : 0).Int(hero != null ? hero.Star : 0);
                    }
                }
                Send(MSG_QUERY_RANK_REC, w);
                at += n;
            }
            while (at < rows.Count);
        }

        const byte RANK_CORPS_FORCE = 20;

        // The world's guilds in the guilds' power board's order: by their members' power, the older of as much first.
        List<Guild> GuildsByPower()
        {
            List<Guild> guilds = new List<Guild>(m_server.Guilds);
            Func<Guild, int> power = m_server.GuildPower;
            guilds.Sort((a, b) => power(b) != power(a) ? power(b).CompareTo(power(a)) : a.Id.CompareTo(b.Id));
            return guilds;
        }

        // A guild's place on the guilds' power board (its rank).
        int GuildPlace(Guild g)
        {
            return GuildsByPower().IndexOf(g) + 1;
        }

        // The guilds' power board (20): the world's guilds by their members' power (an account's
        // his heroes'), the player's guild's place; each row as the client's board reads a guild:
        // value its power, id the guild's, face its emblem, level its level, its members, the
        // leader's name and the guild's.
        void SendCorpsForceBoard()
        {
            Player p = m_server.Player;
            Func<Guild, int> power = m_server.GuildPower;
            List<Guild> guilds = GuildsByPower();
            int mine = guilds.FindIndex(g => g.Id == p.CorpsId) + 1;
            MsgWriter w = new MsgWriter().Byte(RANK_CORPS_FORCE).Int(0).Int(0).Byte(1).Int(mine).Int(mine).Byte(guilds.Count);
            for (int i = 0; i < guilds.Count; i++)
            {
                Guild g = guilds[i];
                GuildMember master = g.Master;
                w.Int(i + 1).Int(power(g)).Int(0).Int64(g.Id).Int(g.Face).Int(g.Level).Int(g.Members.Count).Int(g.MemberCap());
                w.Fixed(master != null ? master.Name : string.Empty, NameSize).Fixed(g.Name, NameSize);
                for (int h = 0; h < 3; h++)
                    w.Int64(0).Int(0).Int(0).Int(0).Int(0);
            }
            Send(MSG_QUERY_RANK_REC, w);
        }

        public const short MSG_QUERY_DISPLAY = 1422;
        public const short MSG_OTHER_GENERALS_INFO = 1423;
        public const short MSG_OTHER_PLAYER_INFO = 1424;
        const byte QD_GENERALS = 0;

        // CMsgQueryDisplay: byte kind (0 a hero, 1 the player, 3 the player's card), int line-up
        // type, long player id, long data (the hero's id for kind 0): one of the world's players or
        // the arena's. A player neither holds gets no answer.
        [Handles(MSG_QUERY_DISPLAY)]
        void OnQueryDisplay(MsgReader r)
        {
            byte kind = r.Byte();
            r.Int();
            long id = r.Int64();
            long data = r.Int64();
            OtherPlayer o = m_server.FindShown(id);
            if (o == null)
            {
                m_server.Log("tcp: message " + MSG_QUERY_DISPLAY + " for unknown player " + id + " not answered");
                return;
            }
            if (kind == QD_GENERALS)
            {
                OtherHero h = o.Heroes.Find(x => x.Id == data);
                if (h == null)
                {
                    return;
                }
                // stOthersGeneralsInfo: the hero, no gear rows.
                Send(MSG_OTHER_GENERALS_INFO, new MsgWriter().Int64(h.Id).Int(h.TypeId).Int(h.Level).Int(0).Int(o.Power / Math.Max(1, o.Heroes.Count))
                    .Int(h.Star).Int(0).Int(0).Byte(1).Byte(0));
                return;
            }
            // stOthersPlayerInfo: the player and its heroes (id, type, face, level, rank).
            MsgWriter w = new MsgWriter().Byte(kind).Int64(o.Id).Int(o.Level).Int(0).Int(o.Face).Int(o.Power).Int(0).Int(o.Vip).Int(0).Int(0);
            w.Fixed(string.Empty, NameSize).Byte(1).Byte(o.Heroes.Count);
            foreach (OtherHero h in o.Heroes)
            {
                w.Int64(h.Id).Int(h.TypeId).Int(0).Int(h.Level).Int(h.Star);
            }
            Send(MSG_OTHER_PLAYER_INFO, w);
        }

        public const short MSG_TITLE = 1041;
        const byte TITLE_QUERY = 1;
        // Title upgrade conditions (title_upgrade_req types): title prestige, days online in a row.
        const int REQ_TITLE_EXP = 3, REQ_DAYS_ONLINE = 5;

        // CMsgQueryTitleOpt sub 1: the player's title progress. stPeerage type 1: buff, merit rank,
        // privilege, and the current value of each upgrade condition (type, value).
        [Handles(MSG_TITLE, TITLE_QUERY)]
        void OnTitleQuery(MsgReader r)
        {
            Send(MSG_TITLE, TitleProgress(m_server.Player));
        }

        public static MsgWriter TitleProgress(Player p)
        {
            return new MsgWriter().Byte(TITLE_QUERY).Int(0).Int(p.GongXunRank).Int(p.TitlePrivilege)
                .Byte(2).Int(REQ_TITLE_EXP).Int(p.TitleExp).Int(REQ_DAYS_ONLINE).Int(p.DaysOnline);
        }

        const byte TITLE_UPGRADE = 4;
        // PLAYER_INFO_CHANGE_TYPE_TITLE: the player's title is set to the data.
        public const short ATTRIB_TITLE = 0x14;

        // CMsgQueryTitleOpt sub 4: the next title (title.csv's next_id) once each upgrade condition
        // of the title held (req1..req4: title_upgrade_req.csv's type and amount) is met; the client
        // hears of the new title by the attribute change. stPeerage type 4: the title held after it.
        [Handles(MSG_TITLE, TITLE_UPGRADE)]
        void OnTitleUpgrade(MsgReader r)
        {
            Player p = m_server.Player;
            string[] title = Tables.Rows("title.csv").Find(t => Tables.Int(t, 0) == p.Title);
            int next = title != null ? Tables.Int(title, 1) : 0;
            bool met = next > 0 && next != p.Title;
            for (int c = 11; met && c <= 14; c++)
            {
                string[] req = Tables.Rows("title_upgrade_req.csv").Find(q => Tables.Int(q, 0) == Tables.Int(title, c));
                if (req != null && TitleCondition(p, Tables.Int(req, 1)) < Tables.Int(req, 2))
                {
                    met = false;
                }
            }
            if (met)
            {
                p.Title = next;
            }
            Send(MSG_TITLE, new MsgWriter().Byte(TITLE_UPGRADE).Int(p.Title).Int(0).Int(0).Byte(0));
            if (met)
            {
                SendAttrib(ATTRIB_TITLE, p.Title);
            }
        }

        public const short MSG_QUERY_USER_ACHIEVEMENT = 1454;
        // PLAYER_INFO_CHANGE_TYPE_TITLE_STATE_EXP: the player's title prestige is set to the data.
        public const short ATTRIB_TITLE_STATE_EXP = 0x1a;

        // CMsgQueryUserAchievement: the player's achievement counts. stUserAchievement: end flag,
        // rows of (byte type, int count); type 0 the days online in a row (a title condition).
        [Handles(MSG_QUERY_USER_ACHIEVEMENT)]
        void OnQueryAchievement(MsgReader r)
        {
            Send(MSG_QUERY_USER_ACHIEVEMENT, Achievements(m_server.Player));
        }

        public static MsgWriter Achievements(Player p)
        {
            return new MsgWriter().Byte(1).Int(1).Byte(0).Int(p.DaysOnline);
        }

        public const short MSG_QUERY_TITLE_RIGHT = 1488;
        public const short MSG_TITLE_RIGHT_OPT = 1489;

        // CMsgQueryTitleRightExtension: the player's active title privileges (title_right_extention
        // ids, one per privilege at its level). stQueryTitleRightExtension: int count, ids.
        [Handles(MSG_QUERY_TITLE_RIGHT)]
        void OnQueryTitleRights(MsgReader r)
        {
            SendTitleRights();
        }

        void SendTitleRights()
        {
            Send(MSG_QUERY_TITLE_RIGHT, TitleRightList(m_server.Player));
        }

        public static MsgWriter TitleRightList(Player p)
        {
            MsgWriter w = new MsgWriter().Int(p.TitleRights.Count);
            foreach (int id in p.TitleRights)
            {
                w.Int(id);
            }
            return w;
        }

        /// <summary>The player's level is set (Common's SetLevel); a lower level sends the whole
        /// list of open functions after it.</summary>
        public void ChangeLevel(int level)
        {
            bool lower = level < m_server.Player.Level;
            SetLevel(level);
            if (lower)
            {
                SendFunOpen(FUN_OPEN_QUERY, OpenFunctions(m_server.Player, 0));
            }
        }

        // CMsgTitleRightExtensionOpt: int id, a privilege's level to reach: level 1 activates it, a
        // higher one upgrades the privilege held at the level below (same type and addition type).
        // It needs the row's title (upgrade_title_id) and condition (title_upgrade_req.csv). Done:
        // stTitleRightExtensionOpt (the id); refused: the unchanged list (the client has no code).
        [Handles(MSG_TITLE_RIGHT_OPT)]
        void OnTitleRightUpgrade(MsgReader r)
        {
            int id = r.Int();
            Player p = m_server.Player;
            List<string[]> table = Tables.Rows("title_right_extention.csv");
            string[] row = table.Find(x => Tables.Int(x, 0) == id);
            // the privilege of the same kind the player holds
            int held = row == null ? 0 : p.TitleRights.Find(h => table.Exists(x => Tables.Int(x, 0) == h
                && Tables.Int(x, 1) == Tables.Int(row, 1) && Tables.Int(x, 6) == Tables.Int(row, 6)));
            int heldLevel = held == 0 ? 0 : Tables.Int(table.Find(x => Tables.Int(x, 0) == held), 3);
            string[] req = row == null ? null : Tables.Rows("title_upgrade_req.csv").Find(q => Tables.Int(q, 0) == Tables.Int(row, 5));
            if (row == null || Tables.Int(row, 3) != heldLevel + 1 || p.Title < Tables.Int(row, 4)
                || (req != null && TitleCondition(p, Tables.Int(req, 1)) < Tables.Int(req, 2)))
            {
                m_server.Log("tcp: message " + MSG_TITLE_RIGHT_OPT + " for privilege " + id + " refused");
                SendTitleRights();
                return;
            }
            p.TitleRights.Remove(held);
            p.TitleRights.Add(id);
            Send(MSG_TITLE_RIGHT_OPT, new MsgWriter().Int(id));
        }

        // The present value of an upgrade condition of that type.
        static int TitleCondition(Player p, int type)
        {
            return type == REQ_TITLE_EXP ? p.TitleExp : type == REQ_DAYS_ONLINE ? p.DaysOnline : 0;
        }
    }

    /// <summary>A friend of the player: Given 1 once stamina went to them today; Waiting 1 while
    /// stamina from them waits to be collected, 2 once collected.</summary>
    public class Friend
    {
        public long Id;
        public byte Given;
        public byte Waiting;
    }

    public partial class Player
    {
        /// <summary>Friends, the blacklist, applications to the player and the player's own.</summary>
        public readonly List<Friend> Friends = new List<Friend>
        {
            new Friend { Id = 20001, Waiting = 1 },
            new Friend { Id = 20002, Waiting = 1 },
            new Friend { Id = 20003 },
        };
        public readonly List<long> Black = new List<long> { 20006 };
        public readonly List<long> Applications = new List<long> { 20004, 20005 };
        public readonly List<long> Applied = new List<long>();

        /// <summary>Title progress: the title held (the login's nTitle), prestige (the login's
        /// nTitleStateExp), days online in a row (counted at login: the day of the last, in days of
        /// the server's clock; 0 before one), the merit rank, the privilege chosen.</summary>
        public int Title = 0;
        public int TitleExp = 0;
        public int DaysOnline = 1;
        public int LastLoginDay;
        public int GongXunRank = 15;
        public int TitlePrivilege = 0;
        /// <summary>The title privileges held (title_right_extention ids).</summary>
        public readonly List<int> TitleRights = new List<int>();

        public Friend FindFriend(long id)
        {
            return Friends.Find(f => f.Id == id);
        }

        /// <summary>The player's mails: one with items, one with money, one letter.</summary>
        public readonly List<Mail> Mails = new List<Mail>
        {
            new Mail { Id = 501, Sender = "System", Title = "Daily supplies", Content = "Supplies for the campaign.", SendTime = UnixNow() - 3600,
                Items = { new KeyValuePair<int, int>(MailItemType1, 2), new KeyValuePair<int, int>(MailItemType2, 5) } },
            new Mail { Id = 502, Sender = "System", Title = "Arena reward", Content = "Your arena reward.", SendTime = UnixNow() - 7200, Money = 5000,
                Items = { new KeyValuePair<int, int>(MailItemType2, 1) } },
            new Mail { Id = 503, Sender = "Guan Yu", Title = "Greetings", Content = "Well met, brother.", SendTime = UnixNow() - 600 },
        };

        // Item types of the mails' attachments (dict_item_type ids: Army Rations, Silk Bolt).
        public const int MailItemType1 = 240009;
        public const int MailItemType2 = 240010;

        /// <summary>Private and friend lines the player has sent: (addressee id, text).</summary>
        public readonly List<KeyValuePair<long, string>> ChatSent = new List<KeyValuePair<long, string>>();
    }
}
