public static class DropPreviewScene
{
    public static void Build()
    {
    }
}
