// Stand-in for what Mono's System.Web.Extensions lacks: ScriptManager.ScriptResourceMapping and
// ScriptResourceDefinition, which Global.Application_Start calls to map "jquery". It keeps the
// definitions by name; Mono's validators render their own script and never ask for them.
using System.Collections.Generic;

namespace System.Web.UI
{
    public class ScriptResourceDefinition
    {
        public string Path { get; set; }
        public string DebugPath { get; set; }
        public string CdnPath { get; set; }
        public string CdnDebugPath { get; set; }
    }

    public class ScriptResourceMapping
    {
        private readonly Dictionary<string, ScriptResourceDefinition> definicje =
            new Dictionary<string, ScriptResourceDefinition>();

        public void AddDefinition(string name, ScriptResourceDefinition definition)
        {
            definicje[name] = definition;
        }
    }

    public static class ScriptManagerMapowanie
    {
        private static readonly ScriptResourceMapping mapowanie = new ScriptResourceMapping();

        extension(ScriptManager)
        {
            public static ScriptResourceMapping ScriptResourceMapping => mapowanie;
        }
    }
}
