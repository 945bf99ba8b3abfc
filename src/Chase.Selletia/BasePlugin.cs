/*
 * Plugin entry point under BepInEx: it exposes the plugin's logger through the static Console
 * property, then applies the Harmony patches declared on Patch_PageLoadout_OnEnable.
 */
using BepInEx;
using BepInEx.Logging;
using BepInEx.IL2CPP;
using System;
using HarmonyLib;
using UnityEngine;
using TMPro;
using CellMenu;
using SNetwork;
using GameData;

namespace Chase.Selletia
{
    [BepInPlugin("com.Chase.Selletia", "Chase.Selletia", "1.0.0")]
    [BepInProcess("GTFO.exe")]
    class BasePlugin : BepInEx.IL2CPP.BasePlugin
    {
        public override void Load()
        {
            // Set before patching, since the button callback logs through it.
            Console = Log;
            new Harmony("com.Chase.Selletia").PatchAll(typeof(Patch_PageLoadout_OnEnable));
            Console.LogMessage("Patching complete");
        }

        public static ManualLogSource Console { get; set; }
    }
}
