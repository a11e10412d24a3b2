// L'exemple : bâtit la scène puis lit une commande par ligne sur l'entrée standard.
using System;
using StandIn;

Scene scene = Scene.Build();
Console.WriteLine("scene loaded; commands: found, lost, aim NAME [U V], aim none, camera X Y Z, wait SECONDS, key Escape, click news|qna, show, dump NAME");
string line;
while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try { Console.WriteLine(scene.Run(line)); }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is System.Collections.Generic.KeyNotFoundException)
    {
        Console.WriteLine("? " + e.Message);
    }
}
