// Starts the game with the "Menu" scene and plays the commands read from standard input, one a line.
Host host = new Host();
string line;
while ((line = System.Console.ReadLine()) != null && host.Run(line))
{
}
