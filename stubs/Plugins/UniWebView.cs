// Stand-in for the UniWebView asset's screen orientation enum (the rest of UniWebView is in src/UniWebDemo.cs).
public enum UniWebViewOrientation { Portrait, LandScape }
