// Stand-in for the Parse SDK and the game's Parse server: the server's config parameters are set by hand; while none
// is set, a fetch fails as an unreachable server's does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseConfig
    {
        public static Dictionary<string, object> ServerParameters;
        readonly Dictionary<string, object> parameters;

        ParseConfig(Dictionary<string, object> parameters) => this.parameters = parameters;

        public static Task<ParseConfig> GetAsync() => ServerParameters == null
            ? Task.FromException<ParseConfig>(new InvalidOperationException("The Parse server can't be reached"))
            : Task.FromResult(new ParseConfig(new Dictionary<string, object>(ServerParameters)));

        public T Get<T>(string key) => (T)parameters[key];
    }
}
