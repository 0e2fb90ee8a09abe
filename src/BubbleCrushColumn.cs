/*
 * Manages one vertical column of bubbles. The balls list runs from top to bottom: index 0 sits at
 * the column's origin and each later row is 0.315 units lower. CreateInitBalls gives each row a
 * kind code, and PopulateInitialColumn spawns balls through system.GetBallRandom so that no three
 * equal colour balls line up vertically or horizontally. After a move, DeleteBrustedItems destroys
 * and drops burst balls, and ReplenishBalls inserts new colour balls at the top and tweens every
 * ball to its slot. ReplaceEffectBall and RoundHandler swap balls in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleCrushColumn : MonoBehaviour
{
    /// <summary>
    /// Holds one kind code per row. Code 0 leaves the row as a null entry in balls, and code 1 or
    /// more spawns a ball.
    /// </summary>
    [SerializeField]
    private int[] defaultBalls;

    private int m_TotalBall;

    public int columnIndex { get; set; }

    /// <summary>
    /// The slot count for this column; ReplenishBalls fills balls back up to this length.
    /// </summary>
    private int m_NumberOfRows;

    private int m_NumberOfItemsToAdd;
    public List<BubbleCrushBall> balls { get; set; }

    public BubbleCrushSystem system { get; set; }

    public GameStageUIManager uiManager { get; set; }

    /// <summary>
    /// Each slot takes the kind its initial data gives, or a colour ball, so every slot takes a
    /// ball.
    /// </summary>
    public void CreateInitBalls(int count, BubbleCrushBall.OnClickBubbleHandler onClick, List<InitEffectCrushBallData> initEffectBalls) {
        m_NumberOfRows = count;
        balls = new List<BubbleCrushBall>();
        defaultBalls = new int[m_NumberOfRows];
        for (int i = 0; i < defaultBalls.Length; i++) {
            // Looks up this cell, as (columnIndex, row), in the initial effect list.
            EBubbleCrushKind kind = GetKindFromInitData(new Vector2(columnIndex,i), initEffectBalls);
            defaultBalls[i] = (int)kind;
            if (i == 0) {
                defaultBalls[i] = 0;
            }
            // ColorBall is stored as code 1 and any other kind as its enum value.
            // PopulateInitialColumn casts the code back to EBubbleCrushKind for GetBallRandom.
            defaultBalls[i] = kind == EBubbleCrushKind.ColorBall ? 1 : (int)kind;
        }
        PopulateInitialColumn(onClick,initEffectBalls);
    }

    /// <summary>
    /// Does a linear search that compares both coordinates after truncating them to int. The first
    /// match wins, so a duplicate position uses the earlier entry. A null list or no match gives
    /// ColorBall.
    /// </summary>
    private EBubbleCrushKind GetKindFromInitData(Vector2 pos, List<InitEffectCrushBallData> initEffectBalls) {
        if (initEffectBalls == null) {
            return EBubbleCrushKind.ColorBall;
        }
        for (int i = 0; i < initEffectBalls.Count; i++) {
            if ((int)pos.x == (int)initEffectBalls[i].position.x) {
                if ((int)pos.y == (int)initEffectBalls[i].position.y) {
                    return initEffectBalls[i].kind;
                }
            }
        }
        return EBubbleCrushKind.ColorBall;
    }

    /// <summary>
    /// Runs the same search as GetKindFromInitData but returns the entry's round. A null list or no
    /// match gives 0, which SetRound then shows.
    /// </summary>
    private int GetRoundFromInitData(Vector2 pos, List<InitEffectCrushBallData> initEffectBalls) {
        if (initEffectBalls == null) {
            return 0;
        }
        for (int i = 0; i < initEffectBalls.Count; i++) {
            if ((int)pos.x == (int)initEffectBalls[i].position.x) {
                if ((int)pos.y == (int)initEffectBalls[i].position.y) {
                    return initEffectBalls[i].round;
                }
            }
        }
        return 0;
    }

    private void PopulateInitialColumn(BubbleCrushBall.OnClickBubbleHandler onClick, List<InitEffectCrushBallData> initEffectBalls) {
        // 計算裡面有幾顆球
        m_TotalBall = 0;
        for (int index = 0; index < m_NumberOfRows; index++) {
            if (this.defaultBalls[index] >= 1) {
                m_TotalBall++;
            }
        }

        // balls is built in row order, so balls[index - 1] and balls[index - 2] are the two rows
        // just above the current one.
        for (int index=0 ; index< m_NumberOfRows ; index ++){
            if (this.defaultBalls[index] == 0) {
                this.balls.Add(null);
            
            } else {
                List<int> excludedNumberList = new List<int>();

                // Vertical check: if the two rows above are colour balls with the same Number,
                // that Number is excluded. For example, if rows 0 and 1 are both 2, row 2 cannot
                // be 2.
                if (index > 1){
                    if (this.balls[index - 1] != null && this.balls[index - 2] != null) {
                        if (this.balls[index - 1].ballType == EDreamBubbleBallType.ColorBall &&
                            this.balls[index - 2].ballType == EDreamBubbleBallType.ColorBall) {

                            if (this.balls[index - 1].Number == this.balls[index - 2].Number) {
                                excludedNumberList.Add(this.balls[index - 1].Number);
                            }
                        }
                    }
                }

                // Horizontal check: the same test against the two columns to the left in this row,
                // read through system.GetBall. Columns 0 and 1 skip it, and it only sees those
                // columns if they were populated first.
                if (this.columnIndex > 1){
                    BubbleCrushBall _ball1 = this.system.GetBall(this.columnIndex - 1, index);
                    BubbleCrushBall _ball2 = this.system.GetBall(this.columnIndex - 2, index);
                    if (_ball1 != null && _ball2 != null) {
                        if (_ball1.ballType == EDreamBubbleBallType.ColorBall &&
                            _ball2.ballType == EDreamBubbleBallType.ColorBall) {

                            if (_ball1.Number == _ball2.Number) {
                                excludedNumberList.Add(_ball1.Number);
                            }
                        }
                    }
                }

                // If GetBallRandom returns null, nothing is added to balls, so later rows take
                // lower list indexes than their row number.
                BubbleCrushBall _bubble = this.system.GetBallRandom((EBubbleCrushKind)this.defaultBalls[index], excludedNumberList);

                if (_bubble != null) {
                    int round = GetRoundFromInitData(new Vector2(columnIndex, index), initEffectBalls);
                    _bubble.transform.parent = this.transform;
                    _bubble.transform.localScale = Vector3.one;
                    _bubble.transform.position = this.transform.position;
                    // Example of the row spacing: row 3 sits 3 × 0.315 = 0.945 units below the
                    // column origin.
                    _bubble.transform.position += new Vector3(0, -0.315f * index, 0);
                    _bubble.SetRound(round);
                    _bubble.column = this;
                    _bubble.indexInColumn = index;
                    _bubble.onClick = onClick;
                    this.balls.Add(_bubble);
                }

            }
        }
    }

    /// <summary>
    /// First pass: each burst ball starts shrinking, and DestroyMe marks it isDestroyed at once.
    /// When a uiManager is set, a break effect is also spawned at the ball's position.
    /// </summary>
    public void DeleteBrustedItems(float duration){
        for (int index = 0; index < this.m_NumberOfRows; index++){
            if (this.balls[index] != null && this.balls[index].burst){
                this.balls[index].DestroyMe(duration);
                if (uiManager != null)
                {
                    uiManager.CreateBreakEffect(this.balls[index].transform.position);
                }
            }
        }

        // Second pass: walks backwards so RemoveAt does not shift entries that are still to be
        // checked. Only rows with a defaultBalls code of 1 or more are removed, and this happens
        // while their GameObjects are still shrinking.
        for (int _i = this.balls.Count - 1; _i >= 0; _i--) {
            if (this.balls[_i].isDestroyed) {
                if (this.defaultBalls[_i] >= 1) {
                    this.balls.RemoveAt(_i);
                }
            }
        }
    }

    public void ReplenishBalls(BubbleCrushBall.OnClickBubbleHandler onClick, float duration){
        // The shortfall is the number of balls dropped by DeleteBrustedItems; for example, 7 rows
        // with 5 balls left gives 2 to add.
        this.m_NumberOfItemsToAdd = this.m_NumberOfRows - this.balls.Count;

        if (m_NumberOfItemsToAdd == 0) {
            return;
        }

        for (int index = 0 ; index < this.m_NumberOfItemsToAdd ; index ++){
            BubbleCrushBall _bubble = this.system.GetBallRandom(EBubbleCrushKind.ColorBall, null);
            if (_bubble != null) {
                _bubble.newBall = true;
                _bubble.column = this;
                _bubble.onClick = onClick;
                // Each new ball is inserted at index 0 and placed (index + 1) × 0.305 units above
                // the column: 0.305 for the first and 0.61 for the second. Later balls therefore
                // start higher.
                this.balls.Insert(0, _bubble);
                _bubble.transform.parent = this.transform;
                _bubble.transform.localScale = Vector3.one;
                _bubble.transform.position = this.transform.position;
                _bubble.transform.position += new Vector3(0, (index + 1) * 0.305f, 0);
            }
        }
        // After the inserts, every ball's indexInColumn and destPos are recomputed, so existing
        // balls slide down by the number added.
        for (int index = 0; index < this.balls.Count; index++) {
            if (this.balls[index] != null) {
                this.balls[index].indexInColumn = index;
                this.balls[index].destPos = this.transform.position + new Vector3(0, -0.315f * index, 0);
            }
        }

        // This sets iTween's static default ease, so it also affects later iTween calls that pass
        // no ease type.
        iTween.Defaults.easeType = iTween.EaseType.bounce;
        this.StartMove(duration);
    }

    private void StartMove(float duration){
        for (int index = 0; index < this.balls.Count; index++) {
            if (this.balls[index] != null) {
                this.balls[index].MoveToDestination(duration);
            }
        }
    }

    /// <summary>
    /// Returns null if the column has not been created yet or the index is past the end of the
    /// list.
    /// </summary>
    public BubbleCrushBall GetBall(int index) {
        if (this.balls == null) {
            return null;
        }
        if (index >= this.balls.Count) {
            return null;
        }
        return this.balls[index];
    }

    /// <summary>
    /// Out-of-range indexes are ignored. The entry is replaced without updating the ball's
    /// indexInColumn, column or parent; ResetBallState does that.
    /// </summary>
    public void SetBall(BubbleCrushBall ball, int index) {
        if (this.balls == null) {
            return;
        }
        if (index >= this.balls.Count) {
            return;
        }
        this.balls[index] = ball;
    }

    /// <summary>
    /// Brings each ball's index, column and parent in line with its list position, so balls placed
    /// with SetBall take this column and their new row.
    /// </summary>
    public void ResetBallState() {
        if (this.balls == null) {
            return;
        }
        for (int index = 0; index < this.balls.Count; index++) {
            if (this.balls[index] == null) {
                continue;
            }
            this.balls[index].indexInColumn = index;
            this.balls[index].column = this;
            this.balls[index].transform.parent = this.transform;
        }
    }

    /// <summary>
    /// Only balls flagged newBall, meaning those added by ReplenishBalls, are candidates. Their
    /// indexInColumn is used as a list index, which relies on ReplenishBalls having matched it to
    /// list position.
    /// </summary>
    public void ReplaceEffectBall(bool isPositive, BubbleCrushBall.OnClickBubbleHandler onClick, int round) {
        List<int> availList = new List<int>();
        for (int index = 0; index < this.balls.Count; index++) {
            if (this.balls[index] == null) {
                continue;
            }
            if (this.balls[index].newBall) {
                availList.Add(this.balls[index].indexInColumn);
            }
        }

        // Integer Random.Range excludes the maximum, so the pick is any entry of availList.
        int random = availList[UnityEngine.Random.Range(0,availList.Count)];

        // isPositive chooses between P_EffectVall and N_EffectVall.
        BubbleCrushBall ball = this.system.GetBallRandom((isPositive ? EBubbleCrushKind.P_EffectVall : EBubbleCrushKind.N_EffectVall), null);

        if (ball != null) {
            // newBall is cleared so a later ReplaceEffectBall call does not pick this ball.
            ball.newBall = false;
            ball.column = this;
            ball.onClick = onClick;
            ball.SetRound(round);
            ball.transform.parent = this.transform;
            ball.transform.localScale = Vector3.one;
            ball.transform.position = this.balls[random].transform.position;
            ball.indexInColumn = random;
            // Effect replacements aim at the 0.315-unit spacing used for placement and refills;
            // round replacements aim at 0.335-unit spacing.
            ball.destPos = this.transform.position + new Vector3(0, -0.315f * random, 0);

            // The old ball is destroyed at once. Its replacement starts at the old position and
            // tweens to its slot over 1 s.
            GameObject.Destroy(this.balls[random].gameObject);

            this.balls[random] = ball;

            this.balls[random].MoveToDestination(1.0f);
        }
    }

    /// <summary>
    /// Each Props ball loses one round, and at 0 or below it is swapped for a colour ball in the
    /// same slot. For example, round 2 shows 1 on this call and is replaced on the next. The swap
    /// only sets destPos: nothing here starts a move, so the new ball stays where the old one was
    /// until MoveToDestination runs.
    /// </summary>
    public void RoundHandler(BubbleCrushBall.OnClickBubbleHandler onClick) {
        for (int i = 0; i < this.balls.Count; i++) {
            if (this.balls[i] == null) {
                continue;
            }
            if (this.balls[i].ballType != EDreamBubbleBallType.Props) {
                continue;
            }

            this.balls[i].SetRound(this.balls[i].round - 1);
            if (this.balls[i].round <= 0) {
                BubbleCrushBall ball = this.system.GetBallRandom(EBubbleCrushKind.ColorBall, null);
                if (ball != null) {
                    ball.newBall = false;
                    ball.column = this;
                    ball.onClick = onClick;
                    ball.transform.parent = this.transform;
                    ball.transform.localScale = Vector3.one;
                    ball.transform.position = this.balls[i].transform.position;
                    ball.indexInColumn = i;
                    ball.destPos = this.transform.position + new Vector3(0, -0.335f * i, 0);
                    GameObject.Destroy(this.balls[i].gameObject);

                    this.balls[i] = ball;
                }
            }
        }
    }
}
