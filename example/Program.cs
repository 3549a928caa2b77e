// The start: plays from the menu on commands read from standard input, one a line, and prints a
// status line after each. "KEYS FRAMES" holds the keys (KeyCode names joined by +, or none) for that
// many frames; "send OBJECT MESSAGE [VALUE]" sends a message as a click, a touch button or the
// system would, then runs one frame. The player prefs are kept in playerprefs.txt.
using System;
using System.Linq;
using UnityEngine;

Host.build = Scenes.Build;
Host.UsePrefs("playerprefs.txt");
Host.Load("Menu");
string line;
while(!Host.quit && (line = Console.ReadLine()) != null){
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		if(words[0] == "send"){
			GameObject target = GameObject.Find(words[1]);
			if(target) target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
			else Console.WriteLine("no object " + words[1]);
			Host.Frames(1);
		} else {
			Host.keys = words[0] == "none" ? new() : words[0].Split('+').Select(Enum.Parse<KeyCode>).ToHashSet();
			Host.Frames(int.Parse(words[1]));
		}
	} catch(SystemException){
		Console.WriteLine("bad command: " + line);
		continue;
	}
	Console.WriteLine(Scenes.Status());
}
if(!Host.quit) Application.Quit();
