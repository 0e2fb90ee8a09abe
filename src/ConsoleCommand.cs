/*
 * A static registry that maps lowercased command names to handlers; RegCommand fills it, and
 * CmdProc parses slash-prefixed input and dispatches it to the matching handler.
 */
using System;
using System.Collections.Generic;

public class ConsoleCommand
{
    public delegate bool CmdFunction(string[] Argc);
    class CmdManageStruct
    {
        public string Name;
        public string Help;
        public CmdFunction Fun;
    }
    static Dictionary<string, CmdManageStruct> m_Cmds = new Dictionary<string, CmdManageStruct>();

    public static void RegCommand(string Cmd, CmdFunction Fun, string Help)
    {
        string match = Cmd.ToLower();
        CmdManageStruct Temp = new CmdManageStruct();
        Temp.Name = match;
        Temp.Fun = Fun;
        Temp.Help = Help;
        // Dictionary.Add throws on a duplicate key, and names are lowercased first, so "Help" and
        // "help" collide.
        m_Cmds.Add(match, Temp);
    }

    public static bool CmdProc(string Str)
    {
        int pos = Str.IndexOf("/");
        // Input must start with '/' and have at least one more character; "/help" passes, while
        // "help/" fails because pos is 4.
        if (Str.Length < 2 || pos == -1 || pos > 0)
        {
            return false;
        }
        string rest = Str.Substring(1);
        char[] sp = { ' ', ',', '.', ':', '\t', '\n' };
        // Argc[0] is the command name and the whole array goes to the handler; "/give 5,3" yields
        // ["give","5","3"], and adjacent separators produce empty entries.
        string[] Argc = rest.Split(sp);
        if (Argc.Length <= 0)
            return false;
        if (!m_Cmds.ContainsKey(Argc[0].ToLower()))
        {
            return false;
        }
        CmdManageStruct Temp = m_Cmds[Argc[0].ToLower()];
        if (Temp == null)
            return false;
        return Temp.Fun.Invoke(Argc);
    }
}
