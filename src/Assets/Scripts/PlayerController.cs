/*
 * Moves this object along the path one curve at a time and drives its child camera. currSprite is
 * the current curve index and currPosition01 the curve parameter within it. Update eases currSpeed
 * toward currSpeedTarget and advances currPosition01 by that speed divided by the curve's cached
 * length. At a curve's end in play mode it swaps which node's layers are active, then either stops
 * or continues through MoveToNextSprite. The camera offset is panned by touch in LateUpdate,
 * pulled back toward zero in Update, and can be animated or shaken.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerController : MonoBehaviour
{
    public TouchControl TouchHandler;

    public Camera PlayerCamera;
    public float Speed;

    Transform cachedTransform;

    [SerializeField]
    public int currSprite;

    [SerializeField]
    public float currPosition01;

    public float MoveSpeed = 200f;
    public float MoveAcceleration = 1600f;
    public float StopAcceleration = 3200f;

    public float currSpeed;
    public float currSpeedTarget;
    public float currAcceleration;

    public float cameraReturnSpeed;

    Animation cameraAnimation;
    CameraShake cameraShake;

    /// <summary>
    /// Adds the full lengths of earlier curves to the covered part of the current curve, as a
    /// fraction of the total. With lengths 10 and 30, currSprite 1 and currPosition01 0.5 give (10
    /// + 15) / 40 = 0.625. A zero-length path gives 0.
    /// </summary>
    public float GetGlobalPosition01()
    {
        var total = 0f;
        var path = GameData.Instance.PathController;

        for (int i = 0; i < path.CachedLengths.Count; i++)
        {
            var len = path.CachedLengths[i];

            if (i < currSprite)
            {
                total += len;
            }
            else
            {
                total += currPosition01 * len;
                break;
            }
        }

        return path.CachedTotalLength > 0 ? total / path.CachedTotalLength : 0;
    }

    /// <summary>
    /// Inverse of GetGlobalPosition01. On lengths 10 and 30, an input of 0.625 is 25 units; that
    /// exceeds 10 and leaves 15 in curve 1, so the result is spriteIndex 1 and position01 0.5.
    /// Values past the end land on the last curve at 1.
    /// </summary>
    public void GetPosition01(float length01, out int spriteIndex, out float position01)
    {
        var path = GameData.Instance.PathController;
        var globalLength = length01 * path.CachedTotalLength;

        for (int i = 0; i < path.CachedLengths.Count; i++)
        {
            var len = path.CachedLengths[i];

            if (globalLength <= len)
            {
                spriteIndex = i;
                position01 = globalLength / len;

                return;
            }

            globalLength -= len;
        }

        spriteIndex = path.CachedLengths.Count - 1;
        position01 = 1;
    }

    /// <summary>
    /// Steps to the next curve only when the current one is finished, and the clamp holds the index
    /// on the last curve. It then deactivates the layers of the node that starts the current curve
    /// and begins accelerating toward the given speed.
    /// </summary>
    public void MoveToNextSprite(float speed)
    {
        var path = GameData.Instance.PathController;

        if (currPosition01 == 1)
        {
            currSprite = Mathf.Clamp(currSprite + 1, 0, path.CachedLengths.Count - 1);
            currPosition01 = 0;

            var nextEl = path.Bezier[currSprite];

            // Arriving at a node with layers cancels any camera return in progress.
            if (nextEl.Layers.Count > 0)
            {
                cameraReturnSpeed = 0;
            }
        }

        path.Bezier[currSprite].Layers.ForEach(el => el.ActivateLayer(false));

        currSpeedTarget = speed;
        currAcceleration = MoveAcceleration;
    }

    void Start()
    {
        var cameraGo = gameObject.GetComponentInChildren<Camera>().gameObject;

        // Reuses the camera's Animation and CameraShake components when present, otherwise adds
        // them.
        cameraAnimation = cameraGo.GetComponent<Animation>() ?? cameraGo.AddComponent<Animation>();
        cameraAnimation.playAutomatically = false;

        cameraShake = cameraGo.GetComponent<CameraShake>() ?? cameraGo.AddComponent<CameraShake>();

        cachedTransform = transform;

        var path = GameData.Instance.PathController;

        // Every layer starts inactive; only in play mode is the first node's set switched on.
        foreach (var el in path.Bezier)
        {
            el.Layers.ForEach(layer => layer.ActivateLayer(false));
        }

        if (Application.isPlaying)
        {
            if (path.Bezier.Count > 0)
            {
                path.Bezier[0].Layers.ForEach(layer => layer.ActivateLayer(true));
            }
        }
    }

    public void PlayCameraAniimation(AnimationClip clip, WrapMode wrapMode, float speed)
    {
        clip.wrapMode = wrapMode;
        cameraAnimation.AddClip(clip, clip.name);
        cameraAnimation.clip = clip;
        cameraAnimation[clip.name].speed = speed;
        cameraAnimation.Play();
    }

    /// <summary>
    /// Does not stop playback; it only changes the component's wrap mode.
    /// </summary>
    public void StopCameraAniimation()
    {
        cameraAnimation.wrapMode = WrapMode.Once;
    }

    public void PlayCameraShake(float duration, Vector3 scale)
    {
        cameraAnimation.Stop();
        cameraShake.Shake(duration, scale);
    }

    /// <summary>
    /// A time of zero snaps the camera back. Otherwise the speed is set so Update's MoveTowards
    /// arrives in about that many seconds; an offset of 4 with a time of 2 gives 2 units per
    /// second.
    /// </summary>
    public void ReturnCamera(float time)
    {
        if (time == 0)
        {
            PlayerCamera.transform.localPosition = Vector3.zero;
        }
        else
        {
            cameraReturnSpeed = PlayerCamera.transform.localPosition.magnitude / time;
        }
    }

    public void Update()
    {
        // Pulls the camera offset toward zero every frame and clears the return speed once it
        // arrives.
        PlayerCamera.transform.localPosition = Vector3.MoveTowards(PlayerCamera.transform.localPosition, Vector3.zero, Time.deltaTime * cameraReturnSpeed);

        if (PlayerCamera.transform.localPosition == Vector3.zero)
        {
            cameraReturnSpeed = 0;
        }

        // In play mode a stopped player skips movement. In edit mode it keeps snapping to the
        // path, so inspector edits to currSprite and currPosition01 show at once.
        if (Application.isPlaying && currSpeed == 0 && currAcceleration == 0)
        {
            return;
        }

        var path = GameData.Instance.PathController;

        if (path.CachedLengths.Count == 0)
        {
            return;
        }

        currSpeed = Mathf.MoveTowards(currSpeed, currSpeedTarget, currAcceleration * Time.deltaTime);

        // Dividing by the curve length turns units per second into a rate of change of the curve
        // parameter.
        var moveAmount = currSpeed / path.CachedLengths[currSprite];

        currPosition01 = Mathf.Clamp01(currPosition01 + moveAmount * Time.deltaTime);

        cachedTransform.localPosition = path.PointOnSprite(currSprite, currPosition01);

        if (Application.isPlaying)
        {
            if (currPosition01 == 1)
            {
                path.Bezier[currSprite].Layers.ForEach(el => el.ActivateLayer(false));

                // Curve i ends at node i + 1, so that node's layers become active.
                var nextEl = path.Bezier[currSprite + 1];
                nextEl.Layers.ForEach(layer => layer.ActivateLayer(true));

                // Stops at nodes marked StopsCamera or at the final node; otherwise it carries the
                // current target speed onto the next curve.
                if (nextEl.StopsCamera || currSprite + 1 == path.CachedLengths.Count)
                {
                    currSpeed = 0;
                    currAcceleration = 0;
                }
                else
                {
                    MoveToNextSprite(currSpeedTarget);
                }
            }
        }
    }

    /// <summary>
    /// Adds the scaled drag delta to the camera offset and keeps it within the left, right, down
    /// and up panning limits.
    /// </summary>
    private void HandlePanning(Vector2 deltaMove)
    {
        var targetPosition = new Vector3(deltaMove.x * TouchHandler.PanningSpeed.x, deltaMove.y * TouchHandler.PanningSpeed.y, 0) + PlayerCamera.transform.localPosition;
        targetPosition.x = Mathf.Clamp(targetPosition.x, -TouchHandler.PanningLeft, TouchHandler.PanningRight);
        targetPosition.y = Mathf.Clamp(targetPosition.y, -TouchHandler.PanningDown, TouchHandler.PanningUp);

        PlayerCamera.transform.localPosition = targetPosition;
    }

    /// <summary>
    /// Runs after every Update, so panning is applied on top of that frame's camera return.
    /// </summary>
    void LateUpdate()
    {
        if (TouchHandler.AllowPanning)
        {
            HandlePanning(TouchHandler.GetCurrentPanning());
        }
    }
}
