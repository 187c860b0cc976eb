/*
 * Ends a round when the honey jar enters a trigger, with the behavior chosen by the goal object's
 * name. Each goal reacts only once until StartGameplay clears its flags.
 */
using UnityEngine;

public class GoalLine : MonoBehaviour
{
    public GameManager gm;
    public bool collidedWithHoneyJar = false;
    public bool advancingLevel = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collidedWithHoneyJar)
        {
            if (collision.name == "HoneyJar")
            {
                collidedWithHoneyJar = true;

                if (this.name == "RightGoalLine")
                {
                    gm.isLeftSideWinner = true;
                }
                else if (this.name == "TableReset")
                {
                    // If the jar reaches the table reset without first crossing RightGoalLine,
                    // isLeftSideWinner stays false and the game is lost.
                    if (!advancingLevel)
                    {
                        advancingLevel = true;
                        gm.ProcessWinCondition();
                    }

                    gm.am.PlayClip("Jar Glass Break");
                }
            }
        }
    }
}
