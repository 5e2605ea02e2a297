/*
 * Draws an animated line on this object's LineRenderer from a point under the TopAnchor screen
 * position toward a target, then fades in BottomSprite. The four-argument DrawMyLine arms it. Once
 * its delay has passed, Update builds either a two-point line ending just behind MenuUIManager's
 * weapon object, or a three-point path whose second segment goes on lineRender2 and ends at
 * BottomTransform. Update then steps a state machine that grows each segment. GetPos and
 * GetThreePos also move BottomAnchor over the end point, and CloseLiner clears both renderers and
 * hides the sprite.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    public LineRenderer lineRender2;
    public UIAnchor TopAnchor;
    public UIAnchor BottomAnchor;
    public UISprite BottomSprite;
    public Transform BottomTransform;
    private float delayTime;
    private float lineWidth = 0.004f;
    private float drawDuration = 2f;
    /// <summary>
    /// Fraction of the current segment drawn, 0 to 1, in states 1, 4 and 5; in state 2 it is the
    /// sprite alpha instead, capped at 0.5.
    /// </summary>
    private float progress;
    private float firstSegmentDuration;
    private float secondSegmentDuration;
    /// <summary>
    /// 2 selects the single-segment path in Update; any other value takes the three-point path,
    /// which needs at least 3 so GetThreePos can fill its array.
    /// </summary>
    private int pointCount = 2;
    /// <summary>
    /// -1 until a draw is armed; 0 waits out the delay, 1 grows the single segment, 4 and 5 grow
    /// the first and second segments of the three-point path, 2 fades the sprite in, and 3 is the
    /// end state, which Update ignores.
    /// </summary>
    private int state = -1;
    private LineRenderer lineRenderer;
    private Transform cameraTransform;
    private Vector3[] targetPoints;
    private Vector3[] drawPoints = new Vector3[3];

    private void ChangeLayer()
    {
        if (base.gameObject.layer != 0)
        {
            base.gameObject.layer = 0;
        }
    }

    /// <summary>
    /// lineRenderer stays null until the first point-array DrawMyLine call, so it is checked before
    /// its vertices are cleared.
    /// </summary>
    public void CloseLiner()
    {
        if (this.lineRenderer != null)
        {
            this.lineRenderer.SetVertexCount(0);
            this.lineRenderer.gameObject.layer = 0;
        }
        if (this.lineRender2 != null)
        {
            this.lineRender2.SetVertexCount(0);
            this.lineRender2.gameObject.layer = 0;
        }
        this.BottomSprite.alpha = 0f;
    }

    /// <summary>
    /// Caches this object's LineRenderer on first use, then replaces its vertices with the first
    /// count entries of points, which must hold at least that many.
    /// </summary>
    public void DrawMyLine(Vector3[] points, int count, float width)
    {
        if (this.lineRenderer == null)
        {
            this.lineRenderer = base.GetComponent<LineRenderer>();
        }
        this.lineRenderer.SetWidth(width, width);
        this.lineRenderer.SetVertexCount(count);
        for (int i = 0; i < count; i++)
        {
            this.lineRenderer.SetPosition(i, points[i]);
        }
    }

    /// <summary>
    /// Stores the settings, captures the main camera for the plane raycasts and clears any line or
    /// sprite still showing; drawing starts from Update once delay seconds have passed.
    /// </summary>
    public void DrawMyLine(int count, float width, float delay, float duration)
    {
        this.delayTime = delay;
        this.lineWidth = width;
        this.pointCount = count;
        this.drawDuration = duration;
        this.cameraTransform = Camera.main.transform;
        this.state = 0;
        this.progress = 0f;
        this.CloseLiner();
    }

    public void DrawMyLine(LineRenderer renderer, Vector3[] points, int count, float width)
    {
        renderer.SetWidth(width, width);
        renderer.SetVertexCount(count);
        for (int i = 0; i < count; i++)
        {
            renderer.SetPosition(i, points[i]);
        }
    }

    public Vector3[] GetPos()
    {
        Vector3[] points;
        // The start point lies on a plane facing the camera, 0.58 units along its forward axis, so
        // the line starts at a fixed depth in front of the view.
        Plane plane = new Plane(-this.cameraTransform.forward, (this.cameraTransform.forward * 0.58f) + this.cameraTransform.position);
        // relativeOffset is measured from the screen centre, so adding 0.5 turns it into viewport
        // coordinates; an offset of (0, 0.3) gives viewport point (0.5, 0.8).
        Ray ray = Camera.main.ViewportPointToRay(new Vector2(this.TopAnchor.relativeOffset.x + 0.5f, 0.5f + this.TopAnchor.relativeOffset.y));
        float enter = 0f;
        // When the ray runs parallel to or away from the plane, the method returns null and Update
        // ends in state 3.
        if (plane.Raycast(ray, out enter))
        {
            points = new Vector3[this.pointCount];
            Vector3 point = ray.GetPoint(enter);
            Transform weaponTransform = SingletonUnity<MenuUIManager>.Instance.weaponObject.transform;
            // The end point is pulled 0.08 units back from the weapon along its forward axis.
            Vector3 position = weaponTransform.position - (weaponTransform.forward * 0.08f);
            points[1] = position;
            points[0] = point;
            Vector2 screenPoint = Camera.main.WorldToScreenPoint(position);
            // Converts the end point's pixel position back to a centre-relative fraction for the
            // anchor; on a 1920 by 1080 screen, pixel (1440, 270) gives (0.25, -0.25).
            this.BottomAnchor.relativeOffset = new Vector2((screenPoint.x / Screen.width) - 0.5f, (screenPoint.y / Screen.height) - 0.5f);
            return points;
        }
        return null;
    }

    public Vector3[] GetThreePos()
    {
        Vector3[] points;
        Vector3 position;
        // Built the same way as in GetPos, with the plane 0.65 units ahead.
        Plane plane = new Plane(-this.cameraTransform.forward, (this.cameraTransform.forward * 0.65f) + this.cameraTransform.position);
        Ray ray = Camera.main.ViewportPointToRay(new Vector2(this.TopAnchor.relativeOffset.x + 0.5f, 0.5f + this.TopAnchor.relativeOffset.y));
        float enter = 0f;
        if (!plane.Raycast(ray, out enter))
        {
            return null;
        }
        points = new Vector3[this.pointCount];
        Vector3 point = ray.GetPoint(enter);
        Vector3 bottomPosition = this.BottomTransform.position;
        points[2] = bottomPosition;
        points[1] = (points[0] + points[1]) * 0.5f;
        points[0] = point;
        // A second ray, 0.05 of the viewport height lower, places the middle point below the start
        // point on screen and on the same plane.
        ray = Camera.main.ViewportPointToRay(new Vector2(this.TopAnchor.relativeOffset.x + 0.5f, 0.45f + this.TopAnchor.relativeOffset.y));
        if (plane.Raycast(ray, out enter))
        {
            position = ray.GetPoint(enter);
            points[1] = position;
        }
        // BottomAnchor is moved over BottomTransform, the end of the path, with the same
        // pixel-to-offset conversion as GetPos.
        position = Camera.main.WorldToScreenPoint(bottomPosition);
        this.BottomAnchor.relativeOffset = new Vector2((position.x / Screen.width) - 0.5f, (position.y / Screen.height) - 0.5f);
        return points;
    }

    private void Start()
    {
        this.ChangeLayer();
    }

    /// <summary>
    /// Every draw state uses Vector3.Lerp, which clamps progress to 1, so an overshoot on the last
    /// frame still ends exactly on the target.
    /// </summary>
    private void Update()
    {
        switch (this.state)
        {
            case 0:
                // The delay counts down in scaled time, so it stalls while Time.timeScale is 0.
                this.delayTime -= Time.deltaTime;
                if (this.delayTime <= 0f)
                {
                    this.state = 1;
                    this.progress = 0f;
                    if (this.pointCount != 2)
                    {
                        this.state = 4;
                        this.targetPoints = this.GetThreePos();
                        if (this.targetPoints == null)
                        {
                            this.state = 3;
                        }
                        else
                        {
                            float firstLength = Vector3.Magnitude(this.targetPoints[0] - this.targetPoints[1]);
                            float secondLength = Vector3.Magnitude(this.targetPoints[1] - this.targetPoints[2]);
                            // Splits drawDuration by segment length so both segments grow at the
                            // same speed; lengths 1 and 3 with a 2-second duration give 0.5 and
                            // 1.5 seconds.
                            float ratio = firstLength / (firstLength + secondLength);
                            this.firstSegmentDuration = this.drawDuration * ratio;
                            this.secondSegmentDuration = this.drawDuration - this.firstSegmentDuration;
                        }
                    }
                    else
                    {
                        this.targetPoints = this.GetPos();
                        if (this.targetPoints == null)
                        {
                            this.state = 3;
                        }
                    }
                }
                break;

            case 1:
                this.progress += Time.deltaTime / this.drawDuration;
                this.drawPoints[0] = this.targetPoints[0];
                this.drawPoints[1] = Vector3.Lerp(this.targetPoints[0], this.targetPoints[1], this.progress);
                this.DrawMyLine(this.drawPoints, this.pointCount, this.lineWidth);
                if (this.progress >= 1f)
                {
                    this.state = 2;
                    this.progress = 0f;
                    this.BottomSprite.alpha = 0f;
                }
                break;

            case 2:
                // Rises 0.5 per second and stops at 0.5, so the fade lasts one second and leaves
                // BottomSprite half transparent.
                this.progress += Time.deltaTime * 0.5f;
                if (this.progress > 0.5f)
                {
                    this.state = 3;
                    this.progress = 0.5f;
                }
                this.BottomSprite.alpha = this.progress;
                break;

            case 4:
                this.progress += Time.deltaTime / this.firstSegmentDuration;
                this.drawPoints[0] = this.targetPoints[0];
                this.drawPoints[1] = Vector3.Lerp(this.targetPoints[0], this.targetPoints[1], this.progress);
                this.DrawMyLine(this.drawPoints, 2, this.lineWidth);
                if (this.progress >= 1f)
                {
                    this.state = 5;
                    this.progress = 0f;
                }
                break;

            case 5:
                this.progress += Time.deltaTime / this.secondSegmentDuration;
                this.drawPoints[0] = this.targetPoints[1];
                this.drawPoints[1] = Vector3.Lerp(this.targetPoints[1], this.targetPoints[2], this.progress);
                // The second segment goes on lineRender2, so the finished first segment stays on
                // screen.
                this.DrawMyLine(this.lineRender2, this.drawPoints, 2, this.lineWidth);
                if (this.progress >= 1f)
                {
                    this.state = 2;
                    this.progress = 0f;
                    this.BottomSprite.alpha = 0f;
                }
                break;
        }
    }
}
