/*
 * Holds one column of balls. CreateInitBalls sets a kind for each row from optional preset
 * placements, then fills the balls list with null entries as placeholders. During play,
 * DeleteBrustedItems destroys burst balls and drops them from the list. ReplenishBalls then spawns
 * enough new balls above the column to bring the count back to numberOfRows and moves every ball
 * to its row position. ResetBallState re-links balls after the list is edited from outside.
 * EffectReciprocal counts down props-ball timers and turns expired ones into color balls, with
 * ball creation delegated to system.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleLineColumn : MonoBehaviour
{
    /// <summary>
    /// Per-row ball kinds as integers; any Inspector value is replaced by CreateInitBalls, which
    /// sizes the array to numberOfRows.
    /// </summary>
    [SerializeField]
    int[] defaultBalls;

    /// <summary>
    /// Count of rows whose initial kind is 1 or higher, recomputed each time the column is
    /// populated.
    /// </summary>
    private int totalBall;

    /// <summary>
    /// How many balls the latest ReplenishBalls call had to create: numberOfRows minus the list
    /// length at that moment.
    /// </summary>
    private int numberOfItemsToAdd;

    private float fallingDuration;

    public GameStageUIManager uiManager { get; set; }

    public int columnIndex { get; set; }

    /// <summary>
    /// Index 0 sits at the column's own position and each higher index sits 0.315 units lower;
    /// entries may be null placeholders.
    /// </summary>
    public List<BubbleLineBall> balls { get; set; }

    /// <summary>
    /// Target length of the column, set only by CreateInitBalls and used by ReplenishBalls to count
    /// gaps.
    /// </summary>
    public int numberOfRows { get; private set; }

    public BubbleLineSystem system { get; set; }



    // create the initial colum of balls
    public void CreateInitBalls(int count, BubbleLineBall.OnPressHandler onPress, BubbleLineBall.OnDragHandler onEnter, BubbleLineBall.OnDragHandler onExit, List<InitEffectLineBallData> initEffectBalls)
    {
        // initialize columns
        this.numberOfRows = count;
        // A new list is created on each call, so references to any earlier balls are dropped here.
        this.balls = new List<BubbleLineBall>();

        // create default balls
        defaultBalls = new int[numberOfRows];
        for (int i = 0; i < defaultBalls.Length; i++)
        {
            // The Vector2 is (column, row), matching how GetKindFromInitData compares x with the
            // column and y with the row.
            defaultBalls[i] = (int)GetKindFromInitData(new Vector2(columnIndex ,i), initEffectBalls);
        }
        this.PopulateInitialColumn(onPress, onEnter, onExit, initEffectBalls);
    }

    //  return itemtype from a list of non-random initialized items for a particular column
    private EBubbleCrushKind GetKindFromInitData(Vector2 pos, List<InitEffectLineBallData> initEffectBalls)
    {
        // A null list means no preset placements, so every slot gets the color-ball kind.
        if (initEffectBalls == null)
        {
            return EBubbleCrushKind.ColorBall;      //0 default
        }
        else
        {
            // Linear scan on truncated coordinates, where the first matching entry wins and later
            // duplicates for the same cell are ignored. For example, column 2 row 3 matches an
            // entry at (2.9, 3.1), since both truncate to (2, 3).
            for (int i = 0; i < initEffectBalls.Count; i++)
            {
                if ((int)pos.x == (int)initEffectBalls[i].position.x)
                {
                    if ((int)pos.y == (int)initEffectBalls[i].position.y)
                    {
                        return initEffectBalls[i].kind;
                    }
                }
            }
            return EBubbleCrushKind.ColorBall;      //Regular item
        }
    }

    //  return timer of a props ball from a list of non-random initialized items for a particular column
    private float GetRoundFromInitData(Vector2 pos, List<InitEffectLineBallData> initEffectBalls)
    {
        // Same lookup as GetKindFromInitData but yields the entry's time; a cell with no entry, or
        // a null list, gets 0.
        if (initEffectBalls == null)
        {
            return 0;      //0 default
        }
        else
        {
            for (int i = 0; i < initEffectBalls.Count; i++)
            {
                if ((int)pos.x == (int)initEffectBalls[i].position.x)
                {
                    if ((int)pos.y == (int)initEffectBalls[i].position.y)
                    {
                        return initEffectBalls[i].time;
                    }
                }
            }
            return 0;      //Regular item
        }
    }

    // actual initial column creation
    private void PopulateInitialColumn(BubbleLineBall.OnPressHandler onPress,
        BubbleLineBall.OnDragHandler onDragEnter, BubbleLineBall.OnDragHandler onDragExit, List<InitEffectLineBallData> initEffectBalls)
    {
        // count total primitive balls
        this.totalBall = 0;
        // Kinds of 0 or below are not counted.
        for (int i = 0; i < numberOfRows; i++)
        {
            if (defaultBalls[i] >= 1)
                this.totalBall++;
        }

        for (int n = 0; n < numberOfRows; n++)
        {
            // A kind value of 0 keeps its row as a null placeholder, so the list index still
            // equals the row.
            if (defaultBalls[n] == 0)
                this.balls.Add(null);
            else
            {
                // An empty exclude list is passed, so no ball number is filtered out here.
                List<int> excludes = new List<int>();
                BubbleLineBall ball = this.system.GetBallRandom((EBubbleCrushKind)defaultBalls[n], excludes);
                // When no ball comes back nothing is added, so the list ends shorter than
                // numberOfRows and later rows shift up one index.
                if (ball != null)
                {
                    float time = GetRoundFromInitData(new Vector2(columnIndex, n), initEffectBalls);

                    ball.transform.parent = this.transform;
                    ball.transform.localScale = Vector3.one;
                    ball.transform.position = transform.position;
                    // Rows stack downward 0.315 units apart from the column origin; row 4 sits at
                    // -1.26.
                    ball.transform.position += new Vector3(0, -0.315f * n, 0);
                    ball.SetTime(time);

                    ball.column = this;
                    ball.indexInColumn = n;
                    ball.onPress = onPress;
                    ball.onDragEnter = onDragEnter;
                    ball.onDragExit = onDragExit;

                    this.balls.Add(ball);
                }
            }
        }
    }

    public void DeleteBrustedItems(float duration)
    {
        // Destruction is requested for every burst ball first; removal from the list waits for the
        // second pass, which keys on isDestroyed.
        for (int k = 0; k < this.numberOfRows; k++)
        {
            if (this.balls[k] != null)
            {
                if (this.balls[k].burst)
                {
                    balls[k].DestroyMe(duration);

                    if (uiManager != null)
                    {
                        // The effect is placed at the ball's position as read right after
                        // DestroyMe was called with the delay.
                        uiManager.CreateBreakEffect(balls[k].transform.position);
                    }
                }
            }
        }
        // Iterates backward so RemoveAt does not shift entries not yet visited.
        for (int i = this.balls.Count - 1; i >= 0; i--)
        {
            // Null placeholders are skipped and keep their entry.
            if (this.balls[i] != null && this.balls[i].isDestroyed)
            {
                // Every destroyed ball is removed, whatever its slot's default kind, so a
                // replacement is counted for it.
                this.balls.RemoveAt(i);
            }
        }
    }

    // called to give back the new balls to a column in various cases
    public void ReplenishBalls(BubbleLineBall.OnPressHandler onPress,
        BubbleLineBall.OnDragHandler onDragEnter, BubbleLineBall.OnDragHandler onDragExit, float duration,
        int effectBallCount = 0, float time = 0)
    {
        int number = this.numberOfRows;

        // Counts the gaps left by removals; null placeholders still occupy entries and are not
        // refilled.
        this.numberOfItemsToAdd = number - this.balls.Count;
        if (this.numberOfItemsToAdd == 0)
        {
            return;
        }

        // -1 never matches a loop index, so no effect ball is made unless effectBallCount is
        // positive.
        int index = -1;
        if (effectBallCount > 0)
        {
            // Integer Random.Range excludes the upper bound, so exactly one of the new balls
            // becomes a positive effect ball, however large effectBallCount is.
            index = Random.Range(0, numberOfItemsToAdd);
        }

        for (int i = 0; i < numberOfItemsToAdd; i++)
        {
            BubbleLineBall ball = null;
            if (i == index)
            {
                ball = this.system.GetBallRandom(EBubbleCrushKind.P_EffectVall, null);
            }
            else {
                ball = this.system.GetBallRandom(EBubbleCrushKind.ColorBall, null);
            } 

            if (ball != null)
            {
                ball.column = this;
                ball.onPress = onPress;
                ball.onDragEnter = onDragEnter;
                ball.onDragExit = onDragExit;
                ball.SetTime(time);

                // Each new ball goes to the front, so the last one created ends at index 0.
                balls.Insert(0, ball);

                ball.transform.parent = this.transform;
                ball.transform.localScale = Vector3.one;
                ball.transform.position = transform.position;
                // New balls start stacked above the column. With two new balls, the first starts
                // at +0.305 and ends at index 1, and the second starts at +0.61 and ends at index
                // 0.
                ball.transform.position += new Vector3(0, (i + 1) * 0.305f, 0);
            }
        }

        // Reindexes the whole list because the inserts shifted every existing ball. Destinations
        // use the 0.315 spacing, so in the example above the two new balls land at -0.315 and 0.
        for (int i = 0; i < balls.Count; i++)
        {
            if (balls[i] != null)
            {
                balls[i].indexInColumn = i;
                balls[i].destPos = transform.position + new Vector3(0, -0.315f * i, 0);
            }
        }

        // Changes iTween's shared default ease, which stays set for any later tween relying on
        // defaults.
        iTween.Defaults.easeType = iTween.EaseType.bounce;
        StartMove(duration);
    }

    /// <summary>
    /// Starts each non-null ball moving toward the destPos assigned just before the call.
    /// </summary>
    void StartMove(float duration) {
        for (int i = 0; i < balls.Count; i++)
        {
            if (balls[i] != null)
            {
                balls[i].MoveToDestination(duration);
            }
        }
    }


    /// <summary>
    /// Returns null when the list does not exist yet or the index is past its end; a null entry is
    /// returned as is.
    /// </summary>
    public BubbleLineBall GetBall(int index)
    {
        if (this.balls == null)
        {
            return null;
        }
        if (index >= balls.Count)
        {
            return null;
        }

        return this.balls[index];
    }

    /// <summary>
    /// Only replaces the list entry; the ball's indexInColumn and column are left untouched, so
    /// ResetBallState is needed to re-link it.
    /// </summary>
    public void SetBall(BubbleLineBall ball, int index)
    {
        if (this.balls == null)
        {
            return;
        }
        if (index >= balls.Count)
        {
            return;
        }
        this.balls[index] = ball;
    }

    /// <summary>
    /// Re-derives each ball's row index, owning column and transform parent from its current list
    /// position, skipping null placeholders.
    /// </summary>
    public void ResetBallState()
    {
        if (this.balls == null)
        {
            return;
        }
        for (int i = 0; i < this.balls.Count; i++)
        {
            if (this.balls[i] == null)
            {
                continue;
            }

            this.balls[i].indexInColumn = i;
            this.balls[i].column = this;
            this.balls[i].transform.parent = this.transform;
        }
    }

    /// <summary>
    /// The decrement uses Time.deltaTime, so calling this every frame drains a props ball's time in
    /// seconds; a time of 3 reaches zero after about 3 seconds of calls.
    /// </summary>
    public void EffectReciprocal(BubbleLineBall.OnPressHandler onPress,
        BubbleLineBall.OnDragHandler onDragEnter, BubbleLineBall.OnDragHandler onDragExit)
    {
        if (this.balls == null)
        {
            return;
        }
        for (int i = 0; i < this.balls.Count; i++)
        {

            if (balls[i] == null || balls[i].ballType != EDreamBubbleBallType.Props)
            {
                continue;
            }

            balls[i].SetTime(balls[i].time - Time.deltaTime);

            if (balls[i].time <= 0)
            {
                // A temporary color ball is instantiated only to copy its atlas, sprite names,
                // color and number onto the expiring ball. The expiring ball keeps its slot and
                // object, and the temporary one is then destroyed.
                BubbleLineBall ball = this.system.GetBallRandom(EBubbleCrushKind.ColorBall, null);
                if (ball != null)
                {
                    balls[i].uISprBallTexture.atlas = ball.uISprBallTexture.atlas;
                    balls[i].SetSprName(ball.NormalSprite, ball.FocusSprite);
                    balls[i].uISprBallTexture.spriteName = ball.uISprBallTexture.spriteName;
                    balls[i].uISprBallTexture.color = ball.uISprBallTexture.color;
                    balls[i].ChangeTypeToColor();

                    balls[i].SetVirtual(ball.Number);

                    Destroy(ball.gameObject);
                }
                // Runs whenever a timer has expired, even if no temporary color ball could be
                // created.
                this.system.CheckLine();
            }
        }
    }
}
