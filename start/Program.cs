// The start: does the host's part. It loads the game's first scene (res/Levels/Start.view: the objects that
// carry MainLogic and GameStart), then runs the engine stand-in's frame loop in real time with the text
// screen's commands on standard input (show, press, click, type, key, wait, quit).
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // The client is named only by the views, so the compiler keeps no reference to it: load it here.
        System.Reflection.Assembly.Load("Client");
        EngineHost.RealTime = true;
        Application.LoadLevel("Start");
        EngineHost.Step();
        TextScreen.Run(Console.In, Console.Out);
    }
}
