// The start: plays the engine's part for the game's scripts, on commands typed one a line.
new Scene().Loop(System.Console.In);
