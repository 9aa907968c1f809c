/*
 * Handles the player's turn and line detection. While Balls reports that no wave is spawning, a
 * selected ball is marked with the green projector and the free cell under the cursor with the red
 * one. A click either changes the selection or moves the selected ball to the marked cell, which
 * starts a new wave. After any ball lands, CheckOnRemove collects runs of four or more same-type
 * balls through that cell and hands them to Balls for removal. A timer arms a camera orbit that
 * the next removal starts, and Balls later resets it through SetCameraIsChange(false).
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

    public GameObject Board;
    public int boardVertical;
    public int boardHorizontal;
    public GameObject Balls;
    public LayerMask mask;
    public GameObject RedProjector;
    public GameObject GreenProjector;

    public float timeFlipCameraPos;
    /// <summary>
    /// Counts down to arming the camera orbit; after an orbit only SetCameraIsChange(false) refills
    /// it.
    /// </summary>
    private float timerFlipCameraPos;
    /// <summary>
    /// True while an orbit started by CheckOnRemove is running; Balls reads it to return the
    /// camera.
    /// </summary>
    private bool cameraIsChange;
    /// <summary>
    /// Armed once the flip timer runs out; the next removal of any size then rotates the camera.
    /// </summary>
    private bool cameraPrepareToChange;

    public string SoundBallClick;
    public string SoundCellClick;

    /// <summary>
    /// Cells of the last line check; index 0 is always the placed cell, followed by its matching
    /// neighbors.
    /// </summary>
    private List<List<int>> indexesForDelete;
    /// <summary>
    /// True while Balls spawns a wave; player input is ignored meanwhile.
    /// </summary>
    private bool ballsIsGenerate;
    private bool ballIsSelect;
    /// <summary>
    /// Name of the selected ball object. The string unknown means none, for both this and
    /// nameLightingCell.
    /// </summary>
    private string nameSelectedBall;
    private bool enableLightingCell;
    private string nameLightingCell;
    private bool endGame;

    void Start() {
        this.indexesForDelete = new List<List<int>>();
        this.ballIsSelect = false;
        this.nameSelectedBall = "unknown";
        this.enableLightingCell = false;
        this.nameLightingCell = "unknown";
        this.ballsIsGenerate = true;

        this.timerFlipCameraPos = this.timeFlipCameraPos;
        this.cameraIsChange = false;
        this.cameraPrepareToChange = false;
    }

    void Update() {
        endGame = Menu.GetEndGame();

        if (!endGame) {
            // Once below zero the timer stops counting and stays armed until
            // SetCameraIsChange(false).
            if (timerFlipCameraPos < 0f) {
                cameraPrepareToChange = true;
            } else {
                this.timerFlipCameraPos -= Time.deltaTime;
            }
            // LightingCell runs before CheckClick so that a click acts on the cell marked in this
            // same frame.
            if (!this.ballsIsGenerate) {
                this.LightingCell();
                this.CheckClick();
            }
        }
    }

    public bool GetCameraIsChange() {
        return this.cameraIsChange;
    }

    public void SetCameraIsChange(bool state) {
        // Clearing the flag also restarts the countdown and disarms the orbit, so the next orbit
        // needs a full timeFlipCameraPos again unless a long line forces it.
        if (!state) {
            this.timerFlipCameraPos = this.timeFlipCameraPos;
            this.cameraPrepareToChange = false;
        }
        this.cameraIsChange = state;
    }

    public void SetEnableGenerateBalls(bool state) {
        this.ballsIsGenerate = state;
    }
        
    /// <summary>
    /// Needs both a marked free cell and a selected ball. Any free cell under the cursor is
    /// accepted; no path between the two cells is checked here.
    /// </summary>
    private void MoveBallOnNewPosition() {
        if (this.nameLightingCell != "unknown" && this.nameSelectedBall != "unknown") {
            Vector3 position = new Vector3();
            // Matrix moves name and type to the new cell, frees the old one, and returns the type
            // used for the line check.
            string type = Board.GetComponent<Matrix>().SetDataOnNewCell(this.nameLightingCell, this.nameSelectedBall);
            SoundMaster.Play2D(SoundCellClick, SoundCellClick, 1f, 0f);
            this.GreenProjector.GetComponent<ProjectorControl>().DisableProjector();
            this.RedProjector.GetComponent<ProjectorControl>().DisableProjector();
            position = Board.transform.Find(this.nameLightingCell).transform.position;
            // The ball keeps its height and takes the cell's horizontal position.
            position.y = Balls.transform.Find(this.nameSelectedBall).transform.position.y;
            Balls.transform.Find(this.nameSelectedBall).transform.position = position;
            CheckOnRemove(nameLightingCell, type);
            this.nameLightingCell = "unknown";
            this.nameSelectedBall = "unknown";
            this.ballIsSelect = false;
            this.enableLightingCell = false;
            // Every move, with or without a removal, queues a wave of three balls and blocks input
            // until Balls hands control back.
            Balls.GetComponent<Balls>().SetStepCountGenerate(3);
            this.ballsIsGenerate = true;
        }
    }
    private void LightingCell() {
        if (this.enableLightingCell) {
            Ray ray = GameObject.Find("Camera").camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
        
            // Only colliders on the mask layers are hit. Names containing poly0 count as cells: an
            // occupied cell leaves the last mark unchanged, any other hit clears it, and a miss
            // changes nothing.
            if (Physics.Raycast(ray, out rayHit, 100.0f, mask.value)) {
                if (rayHit.collider.name.Contains("poly0")) {
                    if (!Board.GetComponent<Matrix>().GetStateCellByName(rayHit.collider.name)) {
                        this.nameLightingCell = rayHit.collider.name;
                        this.RedProjector.GetComponent<ProjectorControl>().SetProjectorOnPosition(rayHit.collider.transform.position);
                        this.RedProjector.GetComponent<ProjectorControl>().EnableProjector();
                    }
                } else {
                    this.RedProjector.GetComponent<ProjectorControl>().DisableProjector();
                    this.nameLightingCell = "unknown";
                }
            }
        }    
    }

    private void CheckClick() {
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = GameObject.Find("Camera").camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;

            // Unlike the hover ray, this one uses no mask, so balls can be hit. Selecting a ball
            // clears nameLightingCell and deselecting clears both names, so a click on a ball
            // never also moves one.
            if (Physics.Raycast(ray, out rayHit, 100.0f)) {
                CheckClickOnBall(rayHit);
                MoveBallOnNewPosition();
            }
        }
    }

    private void CheckClickOnBall(RaycastHit h) {
        if (h.collider.name.Contains("ball")) {
            SoundMaster.Play2D(this.SoundBallClick, this.SoundBallClick, 1f, 0f);

            // Clicking the selected ball again deselects it; clicking another ball moves the
            // selection there and drops any marked target.
            if (h.collider.name == this.nameSelectedBall) {
                this.enableLightingCell = false;
                this.ballIsSelect = false;
                this.nameSelectedBall = "unknown";
                this.nameLightingCell = "unknown";
                this.GreenProjector.GetComponent<ProjectorControl>().DisableProjector();
                this.RedProjector.GetComponent<ProjectorControl>().DisableProjector();
            } else {
                this.enableLightingCell = true;
                this.nameLightingCell = "unknown";
                this.ballIsSelect = true;
                this.nameSelectedBall = h.collider.name;
                this.GreenProjector.GetComponent<ProjectorControl>().SetProjectorOnPosition(h.collider.transform.position);
                this.GreenProjector.GetComponent<ProjectorControl>().EnableProjector();
                this.RedProjector.GetComponent<ProjectorControl>().DisableProjector();
            }   
        }
    }

    /// <summary>
    /// Called by Balls after each spawn and by MoveBallOnNewPosition after each move, with the cell
    /// name and the ball's type.
    /// </summary>
    public void CheckOnRemove(string nameCell, string type) {
        this.indexesForDelete.Clear();
        this.indexesForDelete.Add(Board.GetComponent<Matrix>().GetIndexesCell(nameCell));

        // Each check appends the matching run on both sides of the placed cell and drops it again
        // when it has fewer than three balls, so only lines of four or more, counting the placed
        // ball, survive. Example: two matches to the left and one to the right give counter 3,
        // which is kept, and the list then holds four entries.
        this.CheckHorizontal(type);
        this.CheckVertical(type);
        this.CheckDiagonalLeft(type);
        this.CheckDiagonalRight(type);
        
        // Balls receives this same list object. More than four entries, from a line of five or
        // from two crossing lines, or an armed timer also starts the camera orbit.
        if (this.indexesForDelete.Count > 3) {
            Balls.GetComponent<Balls>().RemoveBalls(indexesForDelete);
            if (cameraPrepareToChange || this.indexesForDelete.Count > 4 ) {
                cameraIsChange = true;
                cameraPrepareToChange = false;
                GameObject.Find("Camera").GetComponent<ControlCameraGame>().StartRotateCamera();
            }
        }
    }

    /// <summary>
    /// Appends one [row, column] pair in the shape Balls' queue expects.
    /// </summary>
    private void AddIndexes(int i1, int j1) {
        List<int> indexes = new List<int>();
        indexes.Add(i1);
        indexes.Add(j1);
        indexesForDelete.Add(indexes);
    }

    private void CheckHorizontal(string type) {
        int i, j, counter;
        counter = 0;
        // Walks left, then right, along the placed cell's row, and stops at the first cell of
        // another type or at the board edge.
        i = indexesForDelete[0][0];
        for (j = indexesForDelete[0][1] - 1; j >= 0; j--) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
            } else {
                break;
            }
        }

        for (j = indexesForDelete[0][1] + 1; j < boardHorizontal; j++ ) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
            } else {
                break;
            }
        }

        // This direction's entries are the last counter items in the list, so popping counter
        // items removes exactly what it added.
        if (counter < 3) {
            for (i = 0; i < counter; i++) {
                indexesForDelete.RemoveAt(indexesForDelete.Count - 1);
            }
        }
    }

    private void CheckVertical(string type) {
        int i, j, counter;
        counter = 0;
        j = indexesForDelete[0][1];
        // Same walk as CheckHorizontal, up and down the column.
        for (i = indexesForDelete[0][0] - 1; i >= 0; i--) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
            } else {
                break;
            }
        }

        for (i = indexesForDelete[0][0] + 1; i < boardVertical; i++) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
            } else {
                break;
            }
        }
        
        if (counter < 3) {
            for (i = 0; i < counter; i++) {
                indexesForDelete.RemoveAt(indexesForDelete.Count - 1);
            }
        }
    }

    private void CheckDiagonalLeft(string type) {
        int i, j, counter;
        counter = 0;
        // Walks the diagonal where row and column change together: up-left, then down-right.
        i = indexesForDelete[0][0] - 1;
        j = indexesForDelete[0][1] - 1;
        while (i >= 0 && j >= 0) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
                i--;
                j--;
            } else {
                break;
            }
        }
        
        i = indexesForDelete[0][0] + 1;
        j = indexesForDelete[0][1] + 1;
        while (i < boardVertical && j < boardHorizontal) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
                i++;
                j++;
            } else {
                break;
            }
        }

        if (counter < 3) {
            for (i = 0; i < counter; i++) {
                indexesForDelete.RemoveAt(indexesForDelete.Count - 1);
            }
        }
    }

    private void CheckDiagonalRight(string type) {
        int i, j, counter;
        counter = 0;
        // Walks the other diagonal: down-left, then up-right.
        i = indexesForDelete[0][0] + 1;
        j = indexesForDelete[0][1] - 1;
        while (i < boardVertical && j >= 0) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
                i++;
                j--;
            } else {
                break;
            }
        }

        i = indexesForDelete[0][0] - 1;
        j = indexesForDelete[0][1] + 1;
        while (i >= 0 && j < boardHorizontal) {
            if (Board.GetComponent<Matrix>().CheckTypeCell(i, j, type)) {
                AddIndexes(i, j);
                counter++;
                i--;
                j++;
            } else {
                break;
            }
        }

        if (counter < 3) {
            for (i = 0; i < counter; i++) {
                indexesForDelete.RemoveAt(indexesForDelete.Count - 1);
            }
        }
    }
}
