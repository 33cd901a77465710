namespace CSEnum
{
    public static class INPUT
    {
        /// <summary>Input events a handler can be registered for (CSInputHandler.AddEvent).</summary>
        public enum EVENT_TYPE
        {
            CLICK,
            PRESS,
            RELEASE,
            HOVER_OVER,
            HOVER_OUT,
        }
    }
}
