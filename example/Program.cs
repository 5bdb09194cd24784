// The start: plays the menu as a player would, then rides level 1 twice, into a barrel and to the
// finish line, printing what the game logs and each GameEvents state with the game time.
using System;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;

GameState? raised = null;
GameEvents.onGameEvent += (state, sender) =>
{
    raised = state;
    Console.WriteLine($"[{Time.time:0.00} s] GameEvents: {state} from {sender.gameObject.name}");
};

Console.WriteLine("== menu ==");
PlayerLoop.Reset();
Menu menu = Scenes.BuildMenu();
PlayerLoop.Run(1);
menu.mainScene.BusSelection();
menu.busSelection.BtnRight();
PlayerLoop.Run(1);
menu.busSelection.ShowVidoeAds();
PlayerLoop.Run(0.5f);
menu.busSelection.btnOK();
menu.busSelection.BtnLeft();
PlayerLoop.Run(1);
menu.busSelection.BtnSelect();
PlayerLoop.Run(0.5f);
menu.mainScene.play(1);

if (SceneManager.GetActiveScene().buildIndex == 1)
{
    Ride(false);
    Ride(true);
}

void Ride(bool toFinish)
{
    Console.WriteLine(toFinish ? "== level 1: ride to the finish ==" : "== level 1: ride into a barrel ==");
    PlayerLoop.Reset();
    Level level = Scenes.BuildLevel();
    level.levelManager.SetPosition(level.player);
    PlayerLoop.Run(0.1f);
    level.race.OnPointerDown(null);
    PlayerLoop.Run(1);
    // No wheel physics here: the host turns the wheels.
    level.backWheel.rpm = level.frontWheel.rpm = 100;
    level.right.OnPointerDown(null);
    PlayerLoop.Run(0.5f);
    level.right.OnPointerUp(null);
    level.boostPad.gameObject.SendMessage("OnTriggerEnter", level.capsule);
    level.boost.OnPointerDown(null);
    PlayerLoop.Run(0.5f);
    level.boost.OnPointerUp(null);
    raised = null;
    if (toFinish)
        level.finish.gameObject.SendMessage("OnTriggerEnter", level.capsule);
    else
        level.barrel.gameObject.SendMessage("OnCollisionEnter", new Collision(level.capsule, level.barrel.transform.position));
    for (int i = 0; i < 100 && raised == null; i++)
        PlayerLoop.Run(0.1f);
}
