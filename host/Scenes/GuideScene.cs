public static class GuideScene
{
    public static void Build()
    {
    }
}
