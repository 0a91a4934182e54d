// Stand-in for the dialogue library: the members that the scripts call, with its Lua handed to NLua.
namespace PixelCrushers.DialogueSystem
{
	public static class Lua
	{
		// One shared Lua environment; the table Variable holds the dialogue variables.
		internal static readonly NLua.Lua environment = new NLua.Lua();

		static Lua()
		{
			environment.DoString("Variable = {}");
		}

		public static bool IsTrue(string luaCondition)
		{
			object result = environment.DoString("return " + luaCondition)[0];
			return result != null && !false.Equals(result);
		}
	}

	public static class DialogueLua
	{
		public static void SetVariable(string variable, object value)
		{
			((NLua.LuaTable)Lua.environment["Variable"])[variable] = value;
		}
	}

	public static class DialogueManager
	{
		// Whether a conversation runs; the host sets it.
		public static bool IsConversationActive;
	}
}
