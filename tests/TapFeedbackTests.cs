/*
 * Checks TapScreenFeedback, which keeps a pool of three feedback children under the camera and
 * places one where the screen is touched outside the listed box colliders. Each child fades and
 * grows by its curves, and holding the pointer with CanSwipe spawns more children 0.3 s apart. The
 * pixel camera makes world position equal screen position minus the screen centre.
 */
using UnityEngine;
using Xunit;

public class TapFeedbackTests : SceneTest
{
	[Fact]
	public void TapsOffTheBoxSpawnFadingFeedback()
	{
		Camera cam = null;
		BoxCollider box = null;
		TapScreenFeedback tap = null;
		Launch(() =>
		{
			cam = PixelCamera();
			box = Add<BoxCollider>("Box");
			box.transform.position = new Vector3(200f, 0f, 1f);
			box.size = new Vector3(100f, 100f, 1f);
			var fb = Add<UITexture>("Feedback", cam);
			var child = fb.gameObject.AddComponent<TapScreenFeedbackChild>();
			child.ColourCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
			child.ScaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
			tap = cam.gameObject.AddComponent<TapScreenFeedback>();
			tap.ArraySize = 3; tap.BoxColliders = new[] { box }; tap.FeedBackObject = fb.gameObject;
			tap.CanSwipe = true; tap.DelayBetweenEach = 0.3f;
		});
		Run(1.1f);
		var fbs = cam.GetComponentsInChildren<TapScreenFeedbackChild>();
		// ArraySize 3 gives three feedback children under the camera.
		Assert.Equal(3, fbs.Length);
		Tap(ScreenOf(box));
		// A tap over the box spawns nothing, so every child stays invisible.
		Assert.All(fbs, f => Assert.Equal(0f, f.GetComponent<UITexture>().alpha));
		TouchBegan(new Vector2(100f, 100f));
		// Screen (100, 100) becomes world (100 − 512, 100 − 384) = (−412, −284).
		Assert.Equal(new Vector3(-412f, -284f, 0.4f), fbs[0].transform.position);
		Run(0.5f);
		Assert.InRange(fbs[0].GetComponent<UITexture>().alpha, 0.4f, 0.6f);
		// Halfway through, alpha is near 0.5 and scale near 3. At the end, alpha is 0 and scale is
		// 5.
		Assert.InRange(fbs[0].transform.localScale.x, 2.6f, 3.4f);
		Host.SetPointer(new Vector2(300f, 100f), true);
		Run(0.5f);
		// Holding at x 300 (world −212) places the other two children there, while child 0 stays
		// at −412.
		Assert.Equal(-212f, fbs[1].transform.position.x);
		Assert.Equal(-212f, fbs[2].transform.position.x);
		Assert.Equal(-412f, fbs[0].transform.position.x);
		Assert.Equal(0f, fbs[0].GetComponent<UITexture>().alpha);
		Assert.Equal(5f, fbs[0].transform.localScale.x);
		for (int i = 0; i < 20; i++)
		{
			Tap(new Vector2(100f, 100f));
		}
		Assert.DoesNotContain(fbs, f => f.SpinSpeed == 0);
		Run(1.1f);
		// With no colliders listed, a tap on the box's spot now shows feedback.
		tap.BoxColliders = new BoxCollider[0];
		Tap(ScreenOf(box));
		Assert.Contains(fbs, f => f.GetComponent<UITexture>().alpha > 0.9f);
	}
}
