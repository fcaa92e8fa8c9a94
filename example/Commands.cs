// The host's commands: what the player types and clicks, what the menu hands a game, and the frames in between.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Sorula.Stubs;
using UnityEngine;
using UnityEngine.UI;

namespace Sorula.Example
{
    /// <summary>
    /// Run splits a line into a verb and its rest and hands the rest to Find, Click, Set or Show.
    /// After yaz, tikla and ata it runs one frame so the scripts see the change, while bekle runs
    /// the host for the given seconds and goster only prints. Convert turns text arguments into
    /// typed values and resolves a GameObject through Find.
    /// </summary>
    public static class Commands
    {
        public static GameServer Server { get; private set; }

        // Once a process: the game-server stand-in on loopback, reached through http_proxy, and the scenes.
        public static void Start()
        {
            // A second call returns here, so http_proxy keeps the port of the first listener.
            if (Server != null) return;
            Server = new GameServer(aesClass.Sifrele, aesClass.Coz);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.Port);
            // http_proxy sends the scripts' requests to the loopback listener, and deleting
            // no_proxy in both spellings leaves no host exempt from it.
            Environment.SetEnvironmentVariable("no_proxy", null);
            Environment.SetEnvironmentVariable("NO_PROXY", null);
            Scenes.Register();
        }

        public static void Run(string command)
        {
            string[] words = command.Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "yaz":
                    // "yaz Ad Ali Veli" splits into the object Ad and the text "Ali Veli", with
                    // its spaces kept.
                    string[] typed = rest.Split(' ', 2);
                    Find(typed[0]).GetComponent<InputField>().text = typed.Length > 1 ? typed[1] : string.Empty;
                    break;
                case "tikla":
                    string[] click = rest.Split(' ', 3);
                    // A missing argument stays null, which Convert turns into the parameter type's
                    // default.
                    Click(Find(click[0]), click.Length > 1 ? click[1] : string.Empty, click.Length > 2 ? click[2] : null);
                    break;
                case "ata":
                    string[] set = rest.Split(' ', 2);
                    Set(set[0], set.Length > 1 ? set[1] : string.Empty);
                    break;
                case "bekle":
                    // Invariant culture reads "0.3" the same on any locale, and this case returns
                    // without the extra frame.
                    Host.Run(double.Parse(rest, CultureInfo.InvariantCulture));
                    return;
                case "goster":
                    Show();
                    return;
                default:
                    throw new ArgumentException("bilinmeyen komut: " + words[0]);
            }
            Host.RunFrame();
        }

        // An object by its name, or by a path a/b/c read from its end; an active one first.
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            // OrderBy is stable, so among equally active matches the first in Host.Objects wins.
            GameObject found = Host.Objects
                .Where(g => Matches(g, names))
                .OrderBy(g => g.activeInHierarchy ? 0 : 1)
                .FirstOrDefault();
            if (found == null) throw new ArgumentException("nesne yok: " + path);
            return found;
        }

        private static bool Matches(GameObject go, string[] names)
        {
            Transform t = go.transform;
            // Names are checked from the last one upward through the parents:
            // "Buton0_3/txtKategori" matches a txtKategori under Buton0_3 whatever lies above it,
            // and fails if the parents run out first.
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.gameObject.name != names[i]) return false;
            }
            return true;
        }

        public static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        // What a Button's On Click does: a public method of the object itself or of one of its components.
        public static void Click(GameObject go, string method, string arg)
        {
            // The GameObject comes before its components, so "SetActive" reaches
            // GameObject.SetActive, and only the first target with a match is called.
            IEnumerable<object> targets = new object[] { go }.Concat(go.GetComponents<Component>());
            foreach (object target in targets)
            {
                MethodInfo info = target.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                if (info == null) continue;
                // A method without parameters ignores the argument.
                object[] values = info.GetParameters().Select(p => Convert(arg, p.ParameterType)).ToArray();
                try
                {
                    info.Invoke(target, values);
                }
                catch (TargetInvocationException e)
                {
                    // Exceptions from inside the call are printed, not rethrown, so Run still runs
                    // its frame.
                    Console.WriteLine(e.InnerException);
                }
                return;
            }
            throw new ArgumentException(PathOf(go) + " üzerinde " + method + " yok");
        }

        public static void Set(string classField, string value)
        {
            // The last dot splits class from member: "gameContainer.gameMode" gives gameContainer
            // and gameMode, and the class is looked up by simple name in gameContainer's assembly,
            // then in GameObject's.
            int dot = classField.LastIndexOf('.');
            Type type = new[] { typeof(gameContainer).Assembly, typeof(GameObject).Assembly }
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == classField.Substring(0, dot)) ?? throw new ArgumentException("sınıf yok: " + classField);
            string name = classField.Substring(dot + 1);
            FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                field.SetValue(null, Convert(value, field.FieldType));
            }
            else
            {
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static) ?? throw new ArgumentException("alan yok: " + classField);
                property.SetValue(null, Convert(value, property.PropertyType));
            }
        }

        private static object Convert(string value, Type type)
        {
            // A null argument becomes 0 or false for value types and null otherwise.
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(GameObject)) return Find(value);
            // "a,,b" gives two items, and an empty string gives an empty list.
            if (type == typeof(List<string>)) return value.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // Each active Text with its path.
        public static void Show()
        {
            foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy))
            {
                Text text = go.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text))
                {
                    Console.WriteLine("  " + PathOf(go) + ": " + text.text);
                }
            }
        }
    }
}
