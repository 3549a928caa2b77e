// The start: plays from the menu on the commands of the README, read from standard input, and prints
// a status line after each.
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
