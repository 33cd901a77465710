// Plain values: the code shows no numbers.
public enum DunTObjState
{
    DunTObjState_Other,
    DunTObjState_OurCenter,
}
