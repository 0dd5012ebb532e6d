// Stand-in for the Pelranex SDK bridge: its login does nothing, so nobody signs in.

public static class PelraNexConnect
{
    public static void PelranexLogin() { SdkCalls.Record("PelraNexConnect.PelranexLogin"); }
}
