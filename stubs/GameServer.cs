// Stand-in for Sorula's web server (the .ashx handlers the scripts post to). It listens on 127.0.0.1 and is
// reached through http_proxy whatever host a script names; it answers by the path, keeps its state in memory
// and takes its questions from sorular.txt. Field values arrive encrypted with the game's own cipher, which
// the host hands in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Sorula.Stubs
{
    /// <summary>
    /// Each accepted connection is served on its own task and carries one request: the body is read
    /// by Content-Length, and every form value is URL-decoded and then decrypted. Answer is picked
    /// by the target's last path segment and runs under one lock, so the shared state changes one
    /// request at a time. A path in Unreachable closes with no reply, and one that Answer does not
    /// know gets 404. Lines of sorular.txt are category|id|text|answers, and blank and # lines are
    /// skipped. In Save a total of 4 plus 1 makes 5, which is level 2, so the answer carries the
    /// level.
    /// </summary>
    public class Question
    {
        public string Category;
        public int Id;
        public string Text;
        public string[] Answers; // the right one first
    }

    public class GameServer
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<string, string> encrypt, decrypt;
        private readonly System.Random random = new System.Random();
        private readonly object sync = new object();
        private int lastId = 1000;

        private readonly Dictionary<string, string[]> mailUsers = new Dictionary<string, string[]>(); // mail -> id, password
        private readonly Dictionary<string, string> facebookUsers = new Dictionary<string, string>(); // profile -> id
        private readonly Dictionary<string, string> pushIds = new Dictionary<string, string>(); // profile -> OneSignal id
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private readonly HashSet<string> duels = new HashSet<string>();
        public readonly Dictionary<string, int> Lives = new Dictionary<string, int>();
        public readonly Dictionary<string, int> Gold = new Dictionary<string, int>();
        public readonly Dictionary<string, int> Scores = new Dictionary<string, int>();
        public readonly List<string> Feedback = new List<string>();
        public readonly List<string> ChallengeResults = new List<string>(); // right answers of each finished challenge
        public readonly HashSet<string> Unreachable = new HashSet<string>(); // paths whose requests get no answer, as on a network failure
        public readonly List<Question> Questions;

        public const int NewUserLives = 3;
        public const int PointsPerLevel = 5;

        public GameServer(Func<string, string> encrypt, Func<string, string> decrypt)
        {
            this.encrypt = encrypt;
            this.decrypt = decrypt;
            Questions = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "sorular.txt"))
                .Where(l => l.Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split('|'))
                .Select(p => new Question { Category = p[0], Id = int.Parse(p[1]), Text = p[2], Answers = p.Skip(3).ToArray() })
                .ToList();
            listener.Start();
            Task.Run(Accept);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string target = reader.ReadLine().Split(' ')[1];
                int length = 0;
                for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                {
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                }
                char[] body = new char[length];
                for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
                Dictionary<string, string> form = new string(body).Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => f.Split('='))
                    .ToDictionary(f => WebUtility.UrlDecode(f[0]), f => decrypt(WebUtility.UrlDecode(f[1])));
                string path = target.Substring(target.LastIndexOf('/') + 1);
                if (Unreachable.Contains(path)) return;
                string answer;
                lock (sync)
                {
                    answer = Answer(path, form);
                }
                byte[] content = Encoding.UTF8.GetBytes(answer ?? "Not Found");
                string head = (answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
                    "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                stream.Write(content);
            }
        }

        private string Answer(string path, Dictionary<string, string> form)
        {
            switch (path)
            {
                case "loginControl.ashx":
                    string[] user;
                    if (mailUsers.TryGetValue(form["KobKJZ"], out user))
                    {
                        return user[1] == form["OKPIxU"] ? "qkxTM6Gmvi" + user[0] : "BCr8B7iImY";
                    }
                    mailUsers[form["KobKJZ"]] = new[] { NewUser(), form["OKPIxU"] };
                    return "Hr9ehFHuiM" + lastId;
                case "sifremiUnuttum.ashx":
                    return mailUsers.ContainsKey(form["qeyiCBRuOV"]) ? "t8lgkdRqSs" : "ppdxA0ZB7V";
                case "createFBA.ashx":
                    string profile = form["hnYeLQzkEI"];
                    pushIds[profile] = form["Pi4Y9aNy"];
                    if (facebookUsers.ContainsKey(profile))
                    {
                        return "qkxTM6Gmvi" + facebookUsers[profile];
                    }
                    facebookUsers[profile] = NewUser();
                    return "Hr9ehFHuiM" + facebookUsers[profile];
                case "ayarGetir.ashx":
                    string saved;
                    return settings.TryGetValue(form["JtHwRumQ"], out saved) ? saved : "[{\"isAdFiltrele\":\"False\",\"isResimGoster\":\"True\",\"isAdimiGizle\":\"False\"}]";
                case "ayarKaydet.ashx":
                    settings[form["JtHwRumQ"]] = "[{\"isAdFiltrele\":\"" + form["fJEFDXil"] + "\",\"isResimGoster\":\"" + form["tMJcAW8Q"] + "\",\"isAdimiGizle\":\"" + form["AvADUF8j"] + "\"}]";
                    return encrypt("grBchLJ4");
                case "feedbackKaydet.ashx":
                    Feedback.Add(form["fJEFDXil"]);
                    return encrypt("grBchLJ4");
                case "hakDus.ashx":
                    string id = form["NdPReEKr"];
                    int lives = Lives.TryGetValue(id, out lives) ? lives : NewUserLives;
                    if (lives == 0)
                    {
                        return encrypt("hakYok");
                    }
                    Lives[id] = lives - 1;
                    return encrypt("grBchLJ4");
                case "soruGetir.ashx":
                    List<Question> ofCategory = Questions.Where(q => q.Category == form["SN1v3Q49yr"]).ToList();
                    return QuestionText(ofCategory[random.Next(ofCategory.Count)], false);
                case "meydanSoruGetir.ashx":
                    return QuestionText(Questions.First(q => q.Id.ToString() == form["SibngdfL"]), true);
                case "oyunKaydet.ashx":
                    return Save(form, string.Empty);
                case "versusOyunKaydet.ashx":
                    string opponent;
                    pushIds.TryGetValue(form["VOPBE9q3"], out opponent);
                    string started = duels.Add(form["pakEI7vPNC"]) ? "true" : "false";
                    return Save(form, "•" + encrypt(opponent ?? string.Empty) + "•" + started);
                case "meydanOyunGuncelle.ashx":
                    ChallengeResults.Add(form["hBp3ECQa"]);
                    return "VUhLULpD";
                case "altinKaydet.ashx":
                    Dictionary<string, int> stock = form["MhMtacd3"] == "can" ? Lives : Gold;
                    int have = stock.TryGetValue(form["5ESbXXer"], out have) ? have : (stock == Lives ? NewUserLives : 0);
                    stock[form["5ESbXXer"]] = have + int.Parse(form["gg8jWE5n"]);
                    return "9tM2uEom";
            }
            return null;
        }

        private string NewUser()
        {
            lastId++;
            return lastId.ToString();
        }

        private string QuestionText(Question q, bool withCategory)
        {
            int categoryId = Questions.Select(x => x.Category).Distinct().ToList().IndexOf(q.Category) + 1;
            string text = categoryId + "•" + q.Id + "•" + encrypt(q.Text) + "•" + string.Join("•", q.Answers.Select(encrypt));
            return encrypt(withCategory ? text + "•" + q.Category : text);
        }

        // A game's score is added to the user's total; reaching a new level answers with the level.
        private string Save(Dictionary<string, string> form, string rest)
        {
            string id = form["BOSggaajlG"];
            int before = Scores.TryGetValue(id, out before) ? before : 0;
            Scores[id] = before + int.Parse(form["gCM1V8nP"]);
            int level = 1 + Scores[id] / PointsPerLevel;
            return level > 1 + before / PointsPerLevel ? "CQEM1QCWTL•" + level + rest : "GOsXL9URtE" + rest;
        }
    }
}
