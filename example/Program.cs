using System;
using UnityEngine;

/// <summary>
/// Builds the scene, then runs the commands of standard input, one a line, until its end.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.BuildScene();
		string command;
		while (!Engine.HasQuit && (command = Console.ReadLine()) != null)
		{
			try
			{
				Host.Execute(command);
			}
			catch (Exception exception)
			{
				Console.WriteLine("Error: " + (exception.InnerException ?? exception).Message);
			}
		}
	}
}
