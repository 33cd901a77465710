/// <summary>Table a nation-war user record belongs to (second category of the packet); plain values.</summary>
public enum CWarUserInfoType
{
    Normal,
    Week,
    Month,
}

/// <summary>Global nation-war state (global var 20013); the number is not shown by the code.</summary>
public enum CWarGState
{
    CWarGState_Running = 1,
}
