namespace We
{
    // Which formations Nation.GetDisposIDList keeps: option 1 the normal ones (IDs up to 1000),
    // option 2 the auxiliary ones (1000 and above).
    public enum Formation_ObjectificationType { Normal = 1, Auxiliary = 2 }
}
