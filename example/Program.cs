// Runs a scene (default the lobby) with commands from standard input.
using System;

Scenes.Register();
Shell.Run(args.Length > 0 ? args[0] : "SceneMenu", Console.In);
