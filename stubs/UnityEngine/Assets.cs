// Stand-in for Unity's Resources (views read from text files), Application paths, WWW and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // Reads <base>/Resources/<path>.txt: one line a node, "<path below root>: <Component> ...", root ".",
        // "inactive" among the words ships the node inactive. Returns a new tree outside the scene; null when absent.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            GameObject root = new GameObject(Path.GetFileName(path), true);
            Dictionary<string, GameObject> nodes = new Dictionary<string, GameObject>();
            nodes["."] = root;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string nodePath = Clean(colon < 0 ? line : line.Substring(0, colon));
                GameObject node = nodePath == "." ? root : Node(nodes, nodePath);
                if (colon < 0) continue;
                foreach (string word in line.Substring(colon + 1).Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (word == "inactive") node.active = false;
                    else if (word != "Transform") node.Attach((Component)Activator.CreateInstance(TypeOf(word, file), true));
                }
            }
            return root;
        }

        static string Clean(string nodePath)
        {
            string[] parts = nodePath.Split('/');
            for (int i = 0; i < parts.Length; i++) parts[i] = parts[i].Trim();
            return string.Join("/", parts);
        }

        // Each line makes a new node under the latest node of its parent path; missing parents are made.
        static GameObject Node(Dictionary<string, GameObject> nodes, string nodePath)
        {
            int slash = nodePath.LastIndexOf('/');
            string parentPath = slash < 0 ? "." : nodePath.Substring(0, slash);
            GameObject parent;
            if (!nodes.TryGetValue(parentPath, out parent)) parent = Node(nodes, parentPath);
            GameObject node = new GameObject(nodePath.Substring(slash + 1), true);
            node.transform.SetParent(parent.transform, false);
            nodes[nodePath] = node;
            return node;
        }

        static Type TypeOf(string name, string file)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && t.Name == name && !t.IsAbstract && typeof(Component).IsAssignableFrom(t))
                        return types[name] = t;
            }
            throw new InvalidOperationException("Resources.Load: no component type " + name + " (" + file + ")");
        }
    }

    public static class Application
    {
        static string persistent = Path.Combine(AppContext.BaseDirectory, "persistent");

        // Exists once asked for, as on a device.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistent); return persistent; }
            // Settable in this stub, as is streamingAssetsPath below; in Unity both paths are
            // read-only.
            set { persistent = value; }
        }

        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    // A download: a file path or file:// URL is read at once, http(s) goes through HttpClient.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<string> task;

        public WWW(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                task = http.GetStringAsync(url);
                return;
            }
            string file = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            // A missing file or a failed download reads as empty text, and this stub has no error
            // property, while Unity's WWW reports failures through error.
            task = Task.FromResult(File.Exists(file) ? File.ReadAllText(file) : "");
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return task.IsCompletedSuccessfully ? task.Result : ""; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        /// <summary>
        /// Both write to standard output, LogError only adding a prefix; Unity sends them to its
        /// console as a message and an error entry.
        /// </summary>
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }
}
