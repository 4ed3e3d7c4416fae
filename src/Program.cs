namespace Simple2dscrolling
{
    static class Program
    {
        // The main entry point: runs the game
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
