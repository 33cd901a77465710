// Stand-in for the game's login, game and web servers (work in progress).
class Program { static void Main() { } }
