// Host stand-in: plain replacement of the absent host program's torneTec.Common.HelpAccess types, only what the plug-in calls.
namespace torneTec.Common.HelpAccess;

public enum HelpCommands { KeywordIndex }

public interface IHelpManager
{
    void DisplayHelp(string helpFile, int helpID, HelpCommands command, int data);
}
