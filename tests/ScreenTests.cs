/*
 * Checks screen-size scaling of GUI elements, the waypoint gizmos and the camera's image effects,
 * reading the recorded draws in Gizmos.drawn and Graphics.blits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The screen helpers.
public class ScreenTests : Game
{
	[Fact]
	public void GuiScaleScalesInsetsAndOffsetsByEachAxisAndFontsByTheWidth()
	{
		Screen.width = 1010;
		Screen.height = 960;
		Host.Start();
		Rect inset = Get<GUITexture>("UI/Title/Logo").pixelInset;
		// From the default 800 by 480 to 1010 by 960, the axes grow by 1.2625 and 2, and the
		// expected values divide evenly by them (378.75 / 1.2625 = 300, 600 / 2 = 300).
		Assert.Equal(new[] { 378.75f, 600, 252.5f, 200 }, new[] { inset.x, inset.y, inset.width, inset.height }, (a, b) => System.Math.Abs(a - b) < 0.01f);
		GUIText caption = Get<GUIText>("UI/Title/Caption");
		Assert.Equal(new[] { 505f, 120 }, new[] { caption.pixelOffset.x, caption.pixelOffset.y }, (a, b) => System.Math.Abs(a - b) < 0.01f);
		Assert.Equal(25, caption.fontSize);
	}

	[Fact]
	public void TheWaypointEditorDrawsABlueSphereAtEachWaypoint()
	{
		Level(1);
		// Each waypoint gives a blue sphere of size 1 at its position, in order Point1 to Point3.
		Assert.Equal(new[] { "Point1", "Point2", "Point3" }.Select(p => (Get<Transform>("Mission1/Waypoints/" + p).position, 1f, Color.blue)), Gizmos.drawn);
	}

	[Fact]
	public void ImageEffectsPassTheImageThroughTheirMaterialsAndDropThemWhenDisabled()
	{
		Level(1);
		GrayscaleEffect gray = Camera.main.GetComponent<GrayscaleEffect>();
		gray.rampOffset = 0.3f;
		Do("wait 0.02");
		// Three effects each blit from a source to a destination, in the order colour, edge,
		// grayscale; the edge threshold is expected at 0.04.
		Assert.Equal(3, Graphics.blits.Count(b => b.source != null && b.dest != null));
		Material color = Graphics.blits[0].mat, edge = Graphics.blits[1].mat, grayscale = Graphics.blits[2].mat;
		Assert.True(color.GetTexture("_RampTex") == gray.textureRamp && grayscale.GetTexture("_RampTex") == gray.textureRamp);
		Assert.Equal(0.04f, edge.GetFloat("_Treshold"), 5);
		Assert.Equal(0.3f, grayscale.GetFloat("_RampOffset"));
		Camera.main.GetComponent<EdgeDetectEffect>().enabled = false;
		Do("wait 0.02");
		// Disabling the edge effect destroys its material and drops its blit, leaving two.
		Assert.True(!edge && color && Graphics.blits.Count == 2);
	}

	[Fact]
	public void AnEffectTurnsOffWhereImageEffectsOrItsShaderAreNotSupported()
	{
		SystemInfo.supportsImageEffects = false;
		Level(1);
		Assert.Empty(Graphics.blits);
		// Without image-effect support nothing is blitted and the effect switches itself off; an
		// unsupported shader does the same to a single effect.
		Assert.False(Camera.main.GetComponent<GrayscaleEffect>().enabled);
		SystemInfo.supportsImageEffects = true;
		EdgeDetectEffect effect = Camera.main.gameObject.AddComponent<EdgeDetectEffect>();
		effect.shader = new Shader { isSupported = false };
		Do("wait 0.02");
		Assert.False(effect.enabled);
	}
}
