// Scene names: the member's name is the scene that is loaded (SCN_Temp.ToString()).
public enum SceneName { SCN_Title, SCN_Temp, SCN_Map }
