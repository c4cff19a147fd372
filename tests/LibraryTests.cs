/*
 * Tests the curve and importer helpers against real Unity structs. Keyframe bit storage is checked
 * through reflection, linear tangents through a small three-key curve, skin lookups through plain
 * dictionaries and caches, and log lines through the captured host output. Each test starts its
 * own session before it touches game objects or logging.
 */
using System.Linq;
using System.Text.RegularExpressions;
using CurveExtended;
using UnitySpineImporter;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void KeyframeTangentModesAreKeptInTheirBits()
    {
        // The keyframe is boxed once so that the helpers taking an object and the reflected read
        // all act on the same instance; unboxing a struct gives a copy, and changes made through
        // such a copy would not show here.
        object boxed = KeyframeUtil.GetNew(1, 2, TangentMode.Linear, TangentMode.Stepped);
        var field = typeof(Keyframe).GetField("m_TangentMode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        // Both tangent modes and the broken flag share the one private integer, so the raw field
        // value is compared directly.
        Assert.Equal(29, field.GetValue(boxed));
        Assert.True(KeyframeUtil.isKeyBroken(boxed));
        Assert.Equal(TangentMode.Linear, KeyframeUtil.GetKeyTangentMode((Keyframe)boxed, 0));
        Assert.Equal(TangentMode.Stepped, KeyframeUtil.GetKeyTangentMode((Keyframe)boxed, 1));
        // A stepped out side is stored as an infinite tangent, while the linear in side of a lone
        // key stays 0.
        Assert.Equal(float.PositiveInfinity, ((Keyframe)boxed).outTangent);
        Assert.Equal(0f, ((Keyframe)boxed).inTangent);
        KeyframeUtil.SetKeyBroken(boxed, false);
        KeyframeUtil.SetKeyTangentMode(boxed, 0, TangentMode.Smooth);
        // Clearing the broken flag and making the left side smooth leaves the stepped right side
        // untouched.
        Assert.Equal(2 + 24, field.GetValue(boxed));
    }

    [Fact]
    public void LinearTangentsFollowTheSlopeToTheNeighbours()
    {
        var curve = new AnimationCurve(
            KeyframeUtil.GetNew(0, 0, TangentMode.Linear),
            KeyframeUtil.GetNew(2, 4, TangentMode.Linear),
            KeyframeUtil.GetNew(3, 4, TangentMode.Editable));
        var untouched = curve[2];
        // Keys (0,0) and (2,4) give a slope of 4/2 = 2 on both sides of that segment; keys (2,4)
        // and (3,4) give 0. The editable third key keeps its in tangent.
        curve.UpdateAllLinearTangents();
        Assert.Equal(2f, curve[0].outTangent);
        Assert.Equal(2f, curve[1].inTangent);
        Assert.Equal(0f, curve[1].outTangent);
        Assert.Equal(untouched.inTangent, curve[2].inTangent);
        // Index 5 lies past the three keys; the test only requires that the call returns without
        // throwing.
        CurveExtension.UpdateTangentsFromMode(curve, 5);
    }

    [Fact]
    public void SkinLookupsFindAttachmentsBySlotAndName()
    {
        Session.Start();
        var slots = new AttachmentGOByNameBySlot();
        var sword = new GameObject("sword");
        slots.add("hand", "sword", sword);
        slots.add("hand", "axe", new GameObject("axe"));
        Assert.Same(sword, slots.tryGetValue("hand", "sword"));
        Assert.Null(slots.tryGetValue("hand", "bow"));
        Assert.Null(slots.tryGetValue("head", "sword"));

        var slot = new SkinSlot { attachments = new[] { new SkinSlotAttachment { name = "hat", gameObject = sword } } };
        Assert.True(slot.containsAttachment("hat"));
        Assert.Same(sword, slot["hat"].gameObject);
        slot.attachments = new[] { new SkinSlotAttachment { name = "cap" } };
        // Lookups go through a cache, so replacing the attachments array is not seen until the
        // cache is reset.
        Assert.False(slot.containsAttachment("cap"));
        slot.resetCache();
        Assert.True(slot.containsAttachment("cap"));

        var renderer = new GameObject("eye").AddComponent<SpriteRenderer>();
        var skin = new SkinSlotGO { innerSprites = new[] { renderer } };
        // Sprites are keyed by the name of the game object they sit on.
        Assert.Same(renderer, skin.spriteByName["eye"]);
    }

    [Fact]
    public void DebugLinesCarryATimestamp()
    {
        Session.Start();
        Debug.Log("hello");
        Debug.LogWarning("careful");
        // The plain log is the second to last line, and the warning after it gets its own prefix
        // in front of the timestamp.
        Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d\.\d{3}: hello$"), Host.output[Host.output.Count - 2]);
        Assert.Matches(new Regex(@"^warning: \d\d:\d\d:\d\d\.\d{3}: careful$"), Host.output.Last());
    }
}
