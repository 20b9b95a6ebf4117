public static class CampScene
{
    public static void Build()
    {
    }
}
