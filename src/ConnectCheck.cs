/*
 * Counts the connected group of same-fruit balls around a starting ball by a depth-first walk over
 * the six neighbour links in its tree, storing each match in the shared array; create must run
 * before checkConnect because it allocates that array.
 */
using UnityEngine;

public class ConnectCheck{
	public Ball[] ball;

	public void create(){
		// 3 * 4^2 + 12 = 60 slots, the same cap that check_connect_resource tests.
		ball = new Ball[(int)(3 * Mathf.Pow (4, 2) + 12)];
	}

	public int checkConnect(Ball ball)
	{
		// Passes the ball's own fruit as the target, so the start ball is always stored as the
		// first match.
		return check_connect_resource(ball,ball.fruit_type,0);
	}

	int check_connect_resource(Ball ball,Ball.FRUIT_TYPE previous_fruit,int connect_count)
	{

		// Stops once 60 matches are stored, so the write into this.ball never goes past the end of
		// the array.
		if(connect_count >= (3 * Mathf.Pow(4,2) + 12))
		{
			return connect_count;
		}
		else
		{
			// isChecked stops revisits, which ends cycles in the neighbour graph; a ball of
			// another fruit is neither stored nor walked through.
			if(!isChecked(ball,connect_count) && ball != null)
			{
				if(previous_fruit == ball.fruit_type)
				{
					this.ball[connect_count] = ball;
					++connect_count;
				}
				
				if(previous_fruit == ball.fruit_type)
				{
					if(ball.tree.left_top != null && ball.tree.left_top.tag!="Center")
						connect_count = check_connect_resource(ball.tree.left_top.GetComponent<Ball>(),previous_fruit,connect_count);
					
					if(ball.tree.left != null && ball.tree.left.tag!="Center")
						connect_count=check_connect_resource(ball.tree.left.GetComponent<Ball>(),previous_fruit,connect_count);
					
					if(ball.tree.left_middle != null && ball.tree.left_middle.tag!="Center")
						connect_count=check_connect_resource(ball.tree.left_middle.GetComponent<Ball>(),previous_fruit,connect_count);

					if(ball.tree.right_top != null && ball.tree.right_top.tag!="Center")
						connect_count=check_connect_resource(ball.tree.right_top.GetComponent<Ball>(),previous_fruit,connect_count);

					
					if(ball.tree.right != null && ball.tree.right.tag!="Center")
						connect_count=check_connect_resource(ball.tree.right.GetComponent<Ball>(),previous_fruit,connect_count);

					if(ball.tree.right_middle != null && ball.tree.right_middle.tag!="Center")
						connect_count=check_connect_resource(ball.tree.right_middle.GetComponent<Ball>(),previous_fruit,connect_count);
				}
			}
		}
		return connect_count;
	}
	
	/// <summary>
	/// Scans only the first count entries; later slots may still hold balls from an earlier call
	/// and are ignored.
	/// </summary>
	public bool isChecked(Ball treeplace,int count)
	{
		bool found=false;
		for(int i=0;i<count;++i)
		{
			if (treeplace == ball[i])  
			{ 
				found= true;
				break;  
			}  
		}
		return found;
	}
}
