/*
 * These tests drive the Program host through xUnit. Run clears the static scene and replays a
 * command script from the start screen; Then feeds more commands into the scene left behind. Each
 * helper captures only the console output of its own commands. Assertions read shared statics
 * directly, such as Engine.scene, Application.loadedLevelName and component fields, so each step
 * depends on the state the one before left. Named uses Single and fails when no object, or more
 * than one, active or not, has the name.
 */
using System;
using System.IO;
using System.Linq;
using EasyAR;
using Sample;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time on the static engine stand-in.
public class JobTests
{
    /// <summary>
    /// This presses the start screen button that loads QiChongGuan.
    /// </summary>
    const string ToAr = "press ShouJieMian.OnShouJieMian";
    /// <summary>
    /// From QiChongGuan, this loads the relic scene TongHan, as the scene-button test shows for
    /// every relic name.
    /// </summary>
    const string ToRelic = "press SceneControl.OnTongHan";

    static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Run(new StringReader(string.Join("\n", commands)));
        return output.ToString();
    }

    static string Then(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        return output.ToString();
    }

    static GameObject Named(string name)
    {
        return Engine.scene.Single(g => g.name == name);
    }

    static void AssertMusicButton(string press, AudioSource source)
    {
        Image icon = Named("music").GetComponent<Image>();
        Then(press);
        Assert.False(source.isPlaying);
        Assert.Equal("JingYin", icon.sprite.name);
        Then(press);
        Assert.True(source.isPlaying);
        Assert.Equal("BuJingYin", icon.sprite.name);
    }

    static void AssertPanel(string toggle, string close, GameObject panel)
    {
        Assert.False(panel.activeSelf);
        Then(toggle);
        Assert.True(panel.activeSelf);
        Then(toggle);
        Assert.False(panel.activeSelf);
        // Toggle and close run as two frames within one Then, so opening and then closing leaves
        // the panel hidden.
        Then(toggle, close);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void StartScreenButtonOpensTheArScene()
    {
        Assert.Contains("scene: QiChongGuan\n", Run(ToAr));
        Assert.Equal("QiChongGuan", Application.loadedLevelName);
    }

    [Fact]
    public void SceneButtonsLoadTheirScenesAndLeaveTheOldOnesBehind()
    {
        Run(ToAr, "press SceneControl.OnWenWuJiXi");
        Assert.Equal("JieXi", Application.loadedLevelName);
        // Only QiChongGuan builds the image target, so its absence shows the old scene's objects
        // were destroyed.
        Assert.DoesNotContain(Engine.scene, g => g.name == "ImageTarget");
        Then("press SceneControl.OnAR");
        Assert.Equal("QiChongGuan", Application.loadedLevelName);
        foreach (string relic in new[] { "TongHan", "ShiHan", "ShiZhi", "YinTa", "LanPing", "BaiPing", "YinWan" })
        {
            Then("press SceneControl.On" + relic);
            Assert.Equal(relic, Application.loadedLevelName);
            Assert.DoesNotContain(Engine.scene, g => g.GetComponent<SceneControl>() != null);
            Then("press mainControl.OnBack");
            Assert.Equal("JieXi", Application.loadedLevelName);
            Assert.DoesNotContain(Engine.scene, g => g.name == "Relic");
        }
    }

    [Fact]
    public void ExitButtonsQuitAndEndTheRun()
    {
        // Once quit is set, Run reads no further line, so "show BGM" prints nothing and "quit" is
        // the last output.
        Assert.EndsWith("quit\n", Run("press ExitGame.onQuit", "show BGM"));
        Assert.EndsWith("quit\n", Run("press BGM.OnExit", "show BGM"));
        Assert.EndsWith("quit\n", Run(ToAr, "press SceneControl.quit", "show BGM"));
    }

    [Fact]
    public void BackgroundMusicIsKeptAcrossScenesAndItsButtonPausesAndPlaysIt()
    {
        Run(ToAr, "press SceneControl.OnWenWuJiXi", ToRelic, "press mainControl.OnBack");
        AudioSource bgm = Named("BGM").GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        Assert.Equal("音乐停\n", Then("press BGM.OnMusic"));
        Assert.False(bgm.isPlaying);
        Assert.Equal("音乐开\n", Then("press BGM.OnMusic"));
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void SceneMusicIsSpawnedOnceKeptIntoJieXiAndStoppedInRelicScenes()
    {
        Run(ToAr);
        GameObject copy = Assert.Single(Engine.scene, g => g.tag == "BGM01");
        AudioSource source = copy.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Then("press SceneControl.OnWenWuJiXi");
        Assert.Same(copy, Assert.Single(Engine.scene, g => g.tag == "BGM01"));
        Then(ToRelic);
        Assert.DoesNotContain(Engine.scene, g => g.tag == "BGM01");
        // The scene load destroyed the copy, and the stub's AudioSource pauses in OnDestroy.
        Assert.False(source.isPlaying);
        new GameObject("Other").AddComponent<BGM01>();
        // The frame lets Other's Start run before the load destroys it.
        Then("frame", "press mainControl.OnBack");
        Assert.DoesNotContain(Engine.scene, g => g.name == "Other");
        GameObject second = Assert.Single(Engine.scene, g => g.tag == "BGM01");
        Assert.NotSame(copy, second);
        Then("press SceneControl.OnAR");
        Assert.Same(second, Assert.Single(Engine.scene, g => g.tag == "BGM01"));
    }

    [Fact]
    public void SceneMusicButtonPausesAndPlaysWithItsIcon()
    {
        Run(ToAr);
        AssertMusicButton("press SceneControl.OnMusic", GameObject.FindGameObjectWithTag("BGM01").GetComponent<AudioSource>());
    }

    [Fact]
    public void RelicMusicButtonPausesAndPlaysWithItsIcon()
    {
        Run(ToAr, ToRelic);
        AssertMusicButton("press Controls.OnMusic", Named("Music").GetComponent<AudioSource>());
    }

    [Fact]
    public void ImageTargetLogsItsLoadFoundLostAndUnload()
    {
        string load = Run(ToAr);
        Target target = Named("ImageTarget").GetComponent<SampleImageTargetBehaviour>().Target;
        // Object.ToString gives the object name and then the full type name, as in "ImageTracker
        // (EasyAR.ImageTrackerBaseBehaviour)". The Id is read back from the tracker, not assumed.
        string tail = target.Id + " (" + target.Name + ")  -> ImageTracker (EasyAR.ImageTrackerBaseBehaviour)\n";
        Assert.Contains("661\nLoad target (True): " + tail, load);
        Assert.Equal("66\nFound: " + target.Id + "\n", Then("found"));
        Assert.StartsWith("88\nLost: " + target.Id + "\n", Then("lost"));
        // Loading JieXi destroys the image target, whose OnDestroy raises TargetUnload with a
        // fixed true.
        Assert.Contains("881\nUnload target (True): " + tail, Then("press SceneControl.OnWenWuJiXi"));
    }

    [Fact]
    public void ModelFollowsTheTargetThenStaysParkedUnderCubePos()
    {
        Run(ToAr);
        GameObject model = Named("Model");
        Transform target = Named("ImageTarget").transform;
        Assert.False(model.activeSelf);
        Then("found");
        Assert.True(model.activeSelf);
        Assert.Same(target, model.transform.parent);
        Assert.Equal(target.position, model.transform.position);
        Then("lost");
        Transform pose = Named("TuoKaPos").transform;
        Assert.True(model.activeSelf);
        Assert.Same(Named("CubePos").transform, model.transform.parent);
        Assert.Equal(pose.localPosition, model.transform.localPosition);
        Assert.Equal(pose.localRotation, model.transform.localRotation);
        // A second found, followed by a frame, does not take the model back from CubePos.
        Then("found", "frame");
        Assert.Same(Named("CubePos").transform, model.transform.parent);
    }

    [Fact]
    public void TappingTheModelTogglesItsAnimationAndAMissChangesNothing()
    {
        Run(ToAr, "press SceneControl.OnWenWuJiXi");
        Animator animator = Named("Model").GetComponent<Animator>();
        // From the camera at the origin, the centre ray runs along +z into the model's box at z 9
        // to 11. At 0, 0 the ray slopes about -0.77 in x per unit of z, so it is near x -6.9 at z
        // 9 and misses.
        Then("click 400 300");
        Assert.True(animator.GetBool("Bool"));
        Then("click 0 0");
        Assert.True(animator.GetBool("Bool"));
        Then("click 400 300");
        Assert.False(animator.GetBool("Bool"));
    }

    [Fact]
    public void OrbitCameraTurnsAboutTheRelicAndRaisesItsPitch()
    {
        Run(ToAr, ToRelic);
        Transform camera = Named("Main Camera").transform;
        Assert.Equal("(0.0, 0.0, -40.0)", camera.position.ToString());
        Then("drag 1 0");
        // One unit of Mouse X turns the 40-unit orbit by about 5 degrees: 40 × sin 5° ≈ 3.5 and 40
        // × cos 5° ≈ 39.8.
        Assert.Equal("(-3.5, 0.0, -39.8)", camera.position.ToString());
        Then("drag -1 -10");
        // Yaw is back at 0 and the pitch is about 24 degrees: 40 × sin 24° ≈ 16.3 and 40 × cos 24°
        // ≈ 36.5.
        Assert.Equal("(0.0, 16.3, -36.5)", camera.position.ToString());
    }

    [Fact]
    public void PitchWrapsOneTurnThenStopsAt80AndMinus20()
    {
        Run(ToAr, ToRelic);
        Controls controls = Named("Main Camera").GetComponent<Controls>();
        Then("drag 0 -155");
        // These values fit 2.4 degrees of pitch per unit of Mouse Y, in the opposite sign. 155 ×
        // 2.4 = 372, and one turn less is 12. Then 12 + 240 = 252 stops at 80, and 80 - 240 = -160
        // stops at -20.
        Assert.Equal(12f, controls.y, 3);
        Then("drag 0 -100");
        Assert.Equal(80f, controls.y);
        Then("drag 0 100");
        Assert.Equal(-20f, controls.y);
    }

    [Fact]
    public void PinchMovesInWhenWiderAndOutWhenNotWithinItsLimits()
    {
        Run(ToAr, ToRelic);
        Controls controls = Named("Main Camera").GetComponent<Controls>();
        Then("pinch 300 300 500 300");
        // Each change is a 0.15 step, as from 40 to 39.85. A second pinch of the same width leaves
        // the distance as it was.
        Assert.Equal(39.85f, controls.distance, 3);
        Then("pinch 300 300 500 300");
        Assert.Equal(39.85f, controls.distance, 3);
        controls.distance = 1.6f;
        Then("pinch 200 300 600 300", "pinch 100 300 700 300");
        // From 1.6, two ever wider pinches end one step in, at 1.45. From 15.4, the narrower
        // pinches end one step out, at 15.55.
        Assert.Equal(1.45f, controls.distance, 3);
        controls.distance = 15.4f;
        Then("pinch 300 300 400 300", "pinch 300 300 400 300");
        Assert.Equal(15.55f, controls.distance, 3);
    }

    [Fact]
    public void PanelsStartHiddenToggleAndCloseAndTheRelicComesApart()
    {
        Run(ToAr, ToRelic);
        AssertPanel("press mainControl.OnWenziJieXi", "press mainControl.OnWenZi", Named("WenZiJieXi"));
        AssertPanel("press mainControl.OnTuPianZhanShi", "press mainControl.OnTuPian", Named("TuPianZhanShi"));
        Animator animator = Named("Relic").GetComponent<Animator>();
        Then("press mainControl.OnWenWuChaiJie");
        Assert.True(animator.GetBool("Bool"));
        Then("press mainControl.OnWenWuChaiJie");
        Assert.False(animator.GetBool("Bool"));
    }

    [Fact]
    public void PictureButtonsShowAndHideTheirOwnPanelOnly()
    {
        Run(ToAr, ToRelic);
        for (int i = 1; i <= 8; i++)
        {
            Then("press ZhaoPian.OnB" + i);
            // OnB i shows img_i and leaves earlier ones shown, so after the i-th press exactly
            // img_1 to img_i are active. The second loop hides them in the same order.
            Assert.All(Enumerable.Range(1, 8), k => Assert.Equal(k <= i, Named("img_" + k).activeSelf));
        }
        for (int i = 1; i <= 8; i++)
        {
            Then("press ZhaoPian.OnImg_" + i);
            Assert.All(Enumerable.Range(1, 8), k => Assert.Equal(k > i, Named("img_" + k).activeSelf));
        }
    }

    [Fact]
    public void ClicksOnTheRelicOrItsStandLogAndMissesDoNot()
    {
        Run(ToAr, ToRelic);
        Assert.Equal("aaa\n", Then("click 400 300"));
        // The camera is at (0, 0, -40), facing the relic at the origin. Row 261 is 39 rows below
        // centre, a slope of about -0.075, so the ray is near y -3 at z 0. It passes under the
        // relic and hits the stand.
        Assert.Equal("aaa\n", Then("click 400 261"));
        Assert.Equal("", Then("click 0 0"));
    }
}
