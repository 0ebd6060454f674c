/*
 * Registers two levels that each set up a camera and a ForceCameraAspect, then checks
 * letterboxing, a mirrored camera projection and particle sorting. After the second level loads,
 * only the first level's ForceCameraAspect remains, as BlackBoarder, and it still sets the
 * letterbox: on a 2048x768 screen the camera gets 2/3 of the width, offset by 1/6.
 */
using UnityEngine;
using Xunit;

public class CameraSetupTests : SceneTest
{
	static Camera Cam;
	static ForceCameraAspect Aspect;

	static void Level(float width)
	{
		Cam = Add<Camera>("Camera3D");
		Aspect = Add<ForceCameraAspect>("Aspect");
		Aspect.Width = width;
	}

	[Fact]
	public void CameraIsLetterboxedFlippedAndSorted()
	{
		Camera flip = null;
		ParticleSystemRenderer ps = null;
		Host.RegisterLevel("first", () =>
		{
			Level(16f);
			flip = Add<Camera>("Flip");
			flip.gameObject.AddComponent<FlipCamera>();
			ps = Add<ParticleSystemRenderer>("Sparks");
			ps.gameObject.AddComponent<ParticleSystem>();
			ps.gameObject.AddComponent<ParticleSystemHack>().LayerOrder = 3;
		});
		Host.RegisterLevel("second", () => Level(12f));
		Host.Launch();
		var first = Aspect;
		Assert.Equal(new Rect(0f, 0.125f, 1f, 0.75f), Cam.rect);
		Step(2);
		Assert.Equal(-1f / (flip.orthographicSize * flip.aspect), flip.projectionMatrix.m00, 5);
		Assert.True(flip.projectionMatrix.m11 > 0f && !GL.revertBackfacing);
		Assert.True(ps.sortingLayerName == "foreground" && ps.sortingOrder == 3);
		Host.SetScreen(2048, 768);
		Application.LoadLevel(1);
		Step(2);
		Assert.True(Aspect == null && ForceCameraAspect.BlackBoarder == first);
		Assert.Equal(1f / 6f, Cam.rect.x, 4);
		Assert.Equal(2f / 3f, Cam.rect.width, 4);
	}
}
