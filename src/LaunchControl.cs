/*
 * Spawns the ball to be launched and draws a two-point aim line for it. ini places a new ball one
 * diameter above the launcher at x 0. It makes the ball active, turns off its gravity, gives it a
 * bouncy material, tags it LaunchBall and turns the aim line on. DrawAimLine redraws the line only
 * while it is still enabled.
 */
using UnityEngine;

public class LaunchControl : MonoBehaviour
{
    public GameObject LAUNCHBALL;
    public LineRenderer AimLine;

    void Start()
    {
        // AimLine has to be found before ini runs, because ini enables it.
        AimLine = GetComponentInChildren<LineRenderer>();
        ini(gameObject);
    }

    public void ini(GameObject launch)
    {
        GameObject ball = Instantiate(LAUNCHBALL, new Vector3(0, launch.transform.position.y + Ball.DIAMETER, 0), Quaternion.identity);
        ball.GetComponent<Ball>().isActive = true;
        ball.GetComponent<Ball>().setFruit();
        ball.tag = "LaunchBall";
        ball.GetComponent<Rigidbody2D>().gravityScale = 0;
        ball.GetComponent<Rigidbody2D>().sharedMaterial = Resources.Load<PhysicsMaterial2D>("Physics Materials/Bouncyness");
        AimLine.enabled = true;//显示瞄准虚线
    }

    public void DrawAimLine(Vector2 Pos, Vector2 Pos_now, float CircleRadius)
    {
        if (AimLine.enabled)
        {
            // Equal positions give no direction, so the line points straight up from Pos_now by
            // AIMLINE_LENGTH.
            if (Pos == Pos_now)
            {
                Vector3[] pos = { new Vector3(Pos_now.x, Pos_now.y + Tags.AIMLINE_LENGTH, 0), Pos_now };
                AimLine.SetPositions(pos);
            }
            else if (Pos.y < Pos_now.y)
            {

                // When Pos is below Pos_now, the line runs from Pos toward the mouse point, cut to
                // AIMLINE_LENGTH. For example, with the mouse 3 units right of Pos and a length of
                // 2, the line ends 2 units right of Pos.
                Vector3 newPos = (new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0)
                                 - new Vector3(Pos.x, Pos.y, 0)).normalized * Tags.AIMLINE_LENGTH;//方向向量单位化

                Vector3[] pos = { newPos + new Vector3(Pos.x, Pos.y, 0), Pos };
                AimLine.SetPositions(pos);
            }
            else
            {
                // In any other case the line starts at Pos_now and points toward Pos.
                Vector3 newPos = Pos - Pos_now;//方向向量
                Vector3 end = new Vector3(Pos_now.x, Pos_now.y, 0) + newPos.normalized * Tags.AIMLINE_LENGTH;//方向向量单位化
                Vector3[] pos = { Pos_now, end };
                AimLine.SetPositions(pos);
            }
        }
    }
}
