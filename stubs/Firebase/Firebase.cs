// Small working replacement of the Firebase Realtime Database client (Firebase, Firebase.Database,
// Firebase.Extensions), not the Firebase SDK: the database is a JSON tree read from the file named by
// the environment variable FIREBASE_DATABASE_FILE, else database.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        /// <summary>Available when the database file exists.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() =>
            Task.FromResult(File.Exists(Database.FirebaseDatabase.FilePath) ? DependencyStatus.Available : DependencyStatus.UnavailableOther);
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        internal static string FilePath =>
            Environment.GetEnvironmentVariable("FIREBASE_DATABASE_FILE") ?? Path.Combine(AppContext.BaseDirectory, "database.json");

        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference RootReference => new DatabaseReference(new string[0]);
    }

    public class DatabaseReference
    {
        readonly string[] path;

        internal DatabaseReference(string[] path) { this.path = path; }

        public DatabaseReference Child(string pathString) => new DatabaseReference(path.Append(pathString).ToArray());

        /// <summary>Reads the file and gives this node; a faulted task when the file can't be read or parsed.</summary>
        public Task<DataSnapshot> GetValueAsync()
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(FirebaseDatabase.FilePath)))
                {
                    DataSnapshot node = new DataSnapshot(document.RootElement.Clone());
                    foreach (string key in path) node = node.Child(key);
                    return Task.FromResult(node);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                return Task.FromException<DataSnapshot>(e);
            }
        }
    }

    public class DataSnapshot
    {
        readonly JsonElement? node;

        internal DataSnapshot(JsonElement? node) { this.node = node; }

        public bool Exists => node.HasValue && node.Value.ValueKind != JsonValueKind.Null;

        public DataSnapshot Child(string path) =>
            new DataSnapshot(node?.ValueKind == JsonValueKind.Object && node.Value.TryGetProperty(path, out JsonElement child) ? child : null);

        /// <summary>The members of an object or the items of an array, in order.</summary>
        public IEnumerable<DataSnapshot> Children => node?.ValueKind switch
        {
            JsonValueKind.Object => node.Value.EnumerateObject().Select(member => new DataSnapshot(member.Value)),
            JsonValueKind.Array => node.Value.EnumerateArray().Select(item => new DataSnapshot(item)),
            _ => Enumerable.Empty<DataSnapshot>()
        };

        /// <summary>A leaf's string, long, double or bool; null where absent.</summary>
        public object Value => node?.ValueKind switch
        {
            JsonValueKind.String => node.Value.GetString(),
            JsonValueKind.Number => node.Value.TryGetInt64(out long whole) ? whole : (object)node.Value.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        /// <summary>Runs the continuation on the caller's (main) thread. This replacement's tasks are
        /// complete when they are returned, so it runs at once.</summary>
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            continuation(task);
            return Task.CompletedTask;
        }
    }
}
