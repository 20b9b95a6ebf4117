public static class Prefabs
{
    public static void Register()
    {
    }
}
