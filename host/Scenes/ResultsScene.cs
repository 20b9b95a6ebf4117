public static class ResultsScene
{
    public static void Build()
    {
    }
}
