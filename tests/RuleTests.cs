/*
 * Exercises the game's rules through GameTest's helpers. Each fact loads a scene with Load or
 * Chase, drives it with host clicks, keys, touches and waits, then asserts on saved preferences,
 * UI text, colours and fill, touch axes or component state. Some facts loop over case tuples and
 * reload the scene for every case, and others reload partway through for a second scenario.
 * Dispose fails any test in which a script threw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void PassingALevelUnlocksTheNextOneNeverLowersItAndStopsAtTwenty()
    {
        Load(Scenes.Scene1);
        (int current, int unlockedBefore, int unlockedAfter)[] cases = { (0, 0, 1), (2, 5, 5), (19, 5, 20), (20, 20, 20) };
        foreach ((int current, int unlockedBefore, int unlockedAfter) in cases)
        {
            PlayerPrefs.SetInt(Prefs.CurrentLevelId, current);
            PlayerPrefs.SetInt(Prefs.UnlockedLevelId, unlockedBefore);
            UiManager.Instance.FncMissionComplete(true, "");
            Assert.Equal(unlockedAfter, PlayerPrefs.GetInt(Prefs.UnlockedLevelId));
        }
    }

    [Fact]
    public void LevelsCycleThroughFiveEnemyModels()
    {
        // Unlocked id 19 is set so every one of the twenty level buttons can be clicked, and the
        // short wait lets the scene start before the first click.
        Load(Scenes.SelectLevel, (Prefs.UnlockedLevelId, 19));
        host.Wait(0.1f);
        for (int level = 1; level <= 20; level++)
        {
            host.Click("Btn_Level (" + level + ")");
            Assert.Equal(level - 1, PlayerPrefs.GetInt(Prefs.CurrentLevelId));
            // Button seven, for example, expects level id 6 and enemy model 6 % 5 = 1.
            Assert.Equal((level - 1) % 5, PlayerPrefs.GetInt(Prefs.IdEnemyVehicle));
        }
    }

    [Fact]
    public void MissionClockFormats()
    {
        (float total, string shown, bool red)[] cases = { (615.5f, "10:15", false), (605.5f, "10:05", false), (125.7f, "02:05", false), (75.5f, "01:15", false), (30.5f, "00:30", false), (9.5f, "00:09", true) };
        foreach ((float total, string shown, bool red) in cases)
        {
            Load(Scenes.Scene1, (Prefs.ControllerType, 2));
            // The total is set before the countdown wait. Each case reloads the scene, so one
            // case's clock does not carry into the next.
            ScManager.Instance.TotalMissionTime = total;
            host.Wait(4.1f);
            Assert.Equal(shown, Text("Txt_MisisonTime"));
            // Red is detected by a green channel of 0, and the non-red cases expect 255 rather
            // than 1.
            Assert.Equal(red ? 0f : 255f, Find("Txt_MisisonTime").GetComponent<UnityEngine.UI.Text>().color.g);
        }
    }

    [Fact]
    public void DistanceAndHealthBarColoursOnBothSidesOfHalf()
    {
        Load(Scenes.Scene1);
        host.Wait(0.1f);
        // 10000 expects a quarter fill in the green-leaning colour, and 30000 expects the orange
        // one.
        UiManager.Instance.FncUpdateDist(10000);
        Assert.Equal("RGBA(0.5, 1, 0, 1)", Bar("Img_DistFg").color.ToString());
        Assert.Equal(0.25f, Bar("Img_DistFg").fillAmount);
        UiManager.Instance.FncUpdateDist(30000);
        Assert.Equal("RGBA(1, 0.5, 0, 1)", Bar("Img_DistFg").color.ToString());
        // Reaching 30000 must not bring up the mission-complete panel by itself.
        Assert.False(Shown("Pnl_MissionComplete"));
        UiManager.Instance.FncUpdateEnemyHealth(75);
        Assert.Equal("RGBA(0.5, 1, 0, 1)", Bar("Img_EnemyHealthFg").color.ToString());
        UiManager.Instance.FncUpdateEnemyHealth(25);
        Assert.Equal("RGBA(1, 0.5, 0, 1)", Bar("Img_EnemyHealthFg").color.ToString());
        // Health 25 gives a 0.25 fill, which matches health divided by 100.
        Assert.Equal(0.25f, Bar("Img_EnemyHealthFg").fillAmount);
    }

    [Fact]
    public void ControllerTypeAtGameplayStart()
    {
        (int type, bool chooser, bool tilt, bool buttons)[] cases = { (0, true, false, true), (1, false, true, false), (2, false, false, true) };
        foreach ((int type, bool chooser, bool tilt, bool buttons) in cases)
        {
            Load(Scenes.Scene1, (Prefs.ControllerType, type));
            Assert.Equal(chooser, Find("Pnl_Controller").activeSelf);
            Assert.Equal(tilt, Find("Pnl_VehAclControls").activeSelf);
            Assert.Equal(buttons, Find("Pnl_VehBtnControls").activeSelf);
        }
    }

    [Fact]
    public void QuitDialogOverAnotherPanelKeepsTheGamePaused()
    {
        Chase();
        host.Click("Btn_Pause");
        // With the pause panel open, two Escapes open and then close the quit dialog, and time
        // must stay stopped.
        host.Key("Escape");
        host.Key("Escape");
        Assert.False(Shown("Pnl_Quit"));
        Assert.Equal(0, Time.timeScale);
        // Answering No over the pause panel must not resume play. The same holds over the panel
        // from FncMissionComplete(false, "").
        host.Key("Escape");
        host.Click("Btn_QuitNo");
        Assert.Equal(0, Time.timeScale);
        host.Click("Btn_Resume");
        UiManager.Instance.FncMissionComplete(false, "");
        host.Key("Escape");
        host.Click("Btn_QuitNo");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TouchAxesRaceOverReverseRightOverLeftAndHandbrakeEasesAlone()
    {
        Chase();
        // All five pads are held together. The asserts expect Race to win over Reverse and Right
        // over Left, and the held handbrake keeps the car at rest.
        foreach (string pad in new[] { "Btn_Reverse", "Btn_Race", "Btn_Left", "Btn_Right", "Btn_Handbrake" }) host.Touch(pad);
        host.Wait(0.5f);
        Assert.Equal(1f, TouchInputManager.Instance.GetAxis(Names.Vertical));
        Assert.Equal(1f, TouchInputManager.Instance.GetAxis(Names.Horizontal));
        Assert.Equal(1f, TouchInputManager.Instance.GetAxis(Names.Handbrake));
        Assert.Equal(0f, Speed);
        // Switching to tilt zeroes both driving axes at once. The handbrake instead eases from 1
        // to 0.7 in 0.1 s, about 3 per second.
        host.Click("Btn_ChangeController");
        host.Click("Btn_ControllerAccelerometer");
        Assert.Equal(0f, TouchInputManager.Instance.GetAxis(Names.Vertical));
        Assert.Equal(0f, TouchInputManager.Instance.GetAxis(Names.Horizontal));
        Assert.Equal(1f, TouchInputManager.Instance.GetAxis(Names.Handbrake));
        host.Wait(0.1f);
        Assert.Equal(0.7f, TouchInputManager.Instance.GetAxis(Names.Handbrake), 3);
    }

    [Fact]
    public void NitroIsWithheldBelowTenMetresASecondAndDrainsWhenOff()
    {
        Chase();
        // Nitro held at a standstill must leave the bar empty and the booster effect off.
        host.Touch("Btn_Nitro");
        host.Wait(1);
        Assert.Equal(0f, Speed);
        Assert.Equal(0f, Bar("Img_NitroFgFill").fillAmount);
        Assert.False(Find("Booster (1)").activeSelf);
        // Four seconds of Race with Left builds speed above the nitro threshold.
        host.Touch("Btn_Race");
        host.Touch("Btn_Left");
        host.Wait(4);
        host.Lift("Btn_Nitro");
        host.Wait(0.1f);
        // After Nitro is lifted, the fill falls by about 0.1 over one second.
        float used = Bar("Img_NitroFgFill").fillAmount;
        host.Wait(1);
        Assert.InRange(used - Bar("Img_NitroFgFill").fillAmount, 0.095f, 0.105f);
        Assert.False(Find("Booster (1)").activeSelf);
    }

    [Fact]
    public void BlockedTrafficCarHonksBrakesThenReversesForItsTimes()
    {
        Load(Scenes.Scene1);
        // A 10 x 3 x 1 collider is placed in the traffic car's way.
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<Collider>().size = new Vector3(10f, 3f, 1f);
        wall.transform.position = new Vector3(40f, 0.5f, 5f);
        SimpleCarAiPointFollow traffic = Find("TrafficCar").GetComponent<SimpleCarAiPointFollow>();
        // At 2.9 s the car is braking with a horn one-shot and is not yet reversing. Reversing
        // starts within the next 0.3 s and ends between 5.8 s and 6.2 s.
        host.Wait(2.9f);
        Assert.True(traffic.IsBraking && !traffic.IsReversing);
        Assert.Equal("Horn", Find("TrafficCar").GetComponent<AudioSource>().OneShots.Last().name);
        // The z at braking is recorded to show that the later reverse lowers it.
        float braked = Find("TrafficCar").transform.position.z;
        host.Wait(0.3f);
        Assert.True(traffic.IsReversing);
        host.Wait(2.6f);
        Assert.True(traffic.IsReversing);
        Assert.True(Find("TrafficCar").transform.position.z < braked);
        host.Wait(0.4f);
        Assert.False(traffic.IsReversing);

        // The second scenario starts on a fresh scene.
        Load(Scenes.Scene1);
        wall = new GameObject("Wall");
        wall.AddComponent<Collider>().size = new Vector3(10f, 3f, 1f);
        wall.transform.position = new Vector3(40f, 0.5f, 5f);
        traffic = Find("TrafficCar").GetComponent<SimpleCarAiPointFollow>();
        host.Wait(2.5f);
        Assert.True(traffic.IsBraking);
        // The obstacle gives way to a slope of ground ahead.
        wall.tag = Tags.Ground;
        // Once the obstacle is tagged as ground, braking must release within 0.1 s.
        host.Wait(0.1f);
        Assert.False(traffic.IsBraking);
    }

    [Fact]
    public void ScalerPingPongsAndZeroesOnlyTheFirstDisabledAxis()
    {
        Load(Scenes.Scene1);
        Transform marker = Find("Marker").transform;
        host.Wait(0.3f);
        // At 0.3 s the x scale is still rising, between 1.4 and 1.7, and by 0.6 s it lies between
        // 1.7 and 1.95.
        float rising = marker.localScale.x;
        host.Wait(0.3f);
        Assert.InRange(rising, 1.4f, 1.7f);
        Assert.InRange(marker.localScale.x, 1.7f, 1.95f);
        ObjectScaler scaler = marker.GetComponent<ObjectScaler>();
        // X and Y are both disabled, yet after one frame only X is zeroed and Y stays above 1.
        scaler.ScaleXAxis = false;
        scaler.ScaleYAxis = false;
        host.Wait(PlayerHost.FrameTime);
        Assert.Equal(0f, marker.localScale.x);
        Assert.True(marker.localScale.y > 1f);
    }

    [Fact]
    public void PathPointReverseWrapsOnlyWithFindConnectingSiblingAndCleanUpDropsExtras()
    {
        Load(Scenes.Scene1);
        AiPathPoints first = Find("AiPathPoint (1)").GetComponent<AiPathPoints>();
        AiPathPoints last = Find("AiPathPoint (4)").GetComponent<AiPathPoints>();
        // Without FindConnectingSibling, reversing an end point links it to its neighbour, and
        // reversing the last point again still gives (3).
        host.EditorMenu("AiPathPoint (1) Reverse The Path");
        Assert.Equal("AiPathPoint (2)", first.LinkedPathPoints[0].name);
        host.EditorMenu("AiPathPoint (4) Reverse The Path");
        Assert.Equal("AiPathPoint (3)", last.LinkedPathPoints[0].name);
        host.EditorMenu("AiPathPoint (4) Reverse The Path");
        Assert.Equal("AiPathPoint (3)", last.LinkedPathPoints[0].name);
        // With the flag set, two reversals wrap the chain, so (4) links to (1) and (1) links to
        // (4).
        last.FindConnectingSibling = true;
        host.EditorMenu("AiPathPoint (4) Reverse The Path");
        host.EditorMenu("AiPathPoint (4) Reverse The Path");
        Assert.Equal("AiPathPoint (1)", last.LinkedPathPoints[0].name);
        first.FindConnectingSibling = true;
        host.EditorMenu("AiPathPoint (1) Reverse The Path");
        host.EditorMenu("AiPathPoint (1) Reverse The Path");
        Assert.Equal("AiPathPoint (4)", first.LinkedPathPoints[0].name);

        Transform second = Find("AiPathPoint (2)").transform, third = Find("AiPathPoint (3)").transform;
        // Duplicates, nulls and a self-link are mixed in. RemoveExtraElements is expected to keep
        // only the distinct other points, in first-seen order.
        first.LinkedPathPoints = new List<Transform> { second, second, null, first.transform, third, second, null };
        host.EditorMenu("AiPathPoint (1) RemoveExtraElements");
        Assert.Equal(new[] { second, third }, first.LinkedPathPoints.ToArray());
    }
}
