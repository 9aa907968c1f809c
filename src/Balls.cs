/*
 * Spawns and removes the ball objects on the board, in one of two modes chosen by isMainMenu. In
 * the menu it loops: ten balls appear one per timeGenerate while the scene light brightens, then
 * after a pause they are removed one at a time in spawn order while the light dims. In play,
 * Update alternates between two steps. GenerateBalls drops a wave of stepCountGenerate balls and
 * then hands input to LevelManager. DestroyBalls pops the cells that LevelManager queued through
 * RemoveBalls. CreateObj records each new ball in the board's Matrix before asking LevelManager to
 * check for lines, and DestroyBall later reads the ball's name back from that cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class Balls : MonoBehaviour {

    /// <summary>
    /// Per row, the leftmost free column found by the last crowded-board pass of CreateBall, or -1
    /// when the row is full.
    /// </summary>
    private int[] indexFreeCellInRow;
    /// <summary>
    /// Balls still to spawn in the current wave; LevelManager sets it back to 3 after each move.
    /// </summary>
    private int stepCountGenerate;
    private int countBalls;
    /// <summary>
    /// Suffix for ball names; it only grows, so every spawned ball gets a distinct name that Matrix
    /// and transform lookups can match.
    /// </summary>
    private uint idGenerateName;
    /// <summary>
    /// Queue of [row, column] pairs removed front first. In the menu CreateObj fills it; in play
    /// RemoveBalls replaces it with LevelManager's own list.
    /// </summary>
    private List<List<int>> indexesForDelete;
    private bool destroyBalls;
    public float timeDelayGenerate;
    /// <summary>
    /// Countdown before the next single removal; it is also reused as the pause before the menu
    /// loop restarts.
    /// </summary>
    private float timerDestroyBall;
    public float timeDestroyBall;
    private float timerGenerate;
    public float timeGenerate;
    private bool endGame;
    public bool isMainMenu;
    private bool generateMenu;
    private int countMenuGenerate;

    public List<GameObject> Objects;
    public List<string> types;
    public GameObject Board;
    public GameObject FlashLighting;
    public string soundFlash;
    public string nameBall;
    public int maxCountBalls;
    public int boardVertical;
    public int boardHorizontal;

    void Start() {
        if (isMainMenu) {
            indexesForDelete = new List<List<int>>();
        }
        this.indexFreeCellInRow = new int[this.boardVertical];
        this.idGenerateName = 1;
        this.countBalls = 0;
        // The first game wave is three balls.
        this.stepCountGenerate = 3;
        this.timerGenerate = 0f;
        this.timerDestroyBall = 0f;
        this.destroyBalls = false;
        this.generateMenu = true;
        this.countMenuGenerate = 10;
    }

    void Update() {
        endGame = Menu.GetEndGame();
        if (!endGame) {
            if (isMainMenu) {
                if (generateMenu) {
                    // Brightens the light by 0.02 per frame until it passes 0.68, so starting from
                    // zero it takes about 35 frames.
                    if (GameObject.Find("DirectionalLight").GetComponent<Light>().intensity <= 0.68f) {
                        GameObject.Find("DirectionalLight").GetComponent<Light>().intensity += 0.02f;
                    }

                    // A ball spawns once the timer drops below zero, and the timer then restarts
                    // from timeGenerate, so spawns are a little over timeGenerate apart.
                    if (this.timerGenerate < 0) {
                        this.CreateBall();
                        countMenuGenerate--;
                        if (countMenuGenerate < 1) {
                            generateMenu = false;
                            timerDestroyBall = 3f;
                        }
                        this.timerGenerate = this.timeGenerate;
                    } else {
                        this.timerGenerate -= Time.deltaTime;
                    }
                } else {
                    if (GameObject.Find("DirectionalLight").GetComponent<Light>().intensity > 0f) {
                        GameObject.Find("DirectionalLight").GetComponent<Light>().intensity -= 0.02f;
                    }

                    // Each removal restarts the timer with timeDestroyBall. After the last one it
                    // waits timeDelayGenerate, then the branch below restarts the loop with ten
                    // more balls, the first three seconds later.
                    if (indexesForDelete.Count > 0) {
                        if (timerDestroyBall < 0) {
                            this.DestroyBall();
                            if (indexesForDelete.Count <= 0) {
                                timerDestroyBall = timeDelayGenerate;
                            } else {
                                timerDestroyBall = timeDestroyBall;
                            }
                        } else {
                            this.timerDestroyBall -= Time.deltaTime;
                        }
                    } else if (timerDestroyBall < 0) {
                        countMenuGenerate = 10;
                        generateMenu = true;
                        timerGenerate = 3f;
                        indexesForDelete.Clear();
                    } else {
                        this.timerDestroyBall -= Time.deltaTime;
                    }
                }
            } else {
                // Removal takes priority: no balls spawn while a queue is being destroyed.
                if (!destroyBalls) {
                    this.GenerateBalls();
                } else {
                    this.DestroyBalls();
                }
            }
        }
    }

    private void GenerateBalls() {
        if (GameObject.Find("DirectionalLight").GetComponent<Light>().intensity <= 0.68f) {
            GameObject.Find("DirectionalLight").GetComponent<Light>().intensity += 0.02f;
        }
        
        // Spawns the rest of the wave one ball per timeGenerate.
        if (stepCountGenerate > 0) {
            if (this.timerGenerate < 0) {
                this.CreateBall();
                this.stepCountGenerate--;
                this.timerGenerate = this.timeGenerate;
            } else {
                this.timerGenerate -= Time.deltaTime;
            }
        } else {
            // When the wave is done and the board is still empty, another wave of three starts and
            // input stays off. Otherwise input is handed to the player, and this branch repeats
            // every frame until a new wave is set.
            if (countBalls < 1) {
                this.stepCountGenerate = 3;
                GameObject.Find("LevelManager").GetComponent<LevelManager>().SetEnableGenerateBalls(true);
            } else {
                // Zero, not below it, so the next wave's first ball waits one more frame of
                // countdown.
                timerGenerate = 0f;
                GameObject.Find("LevelManager").GetComponent<LevelManager>().SetEnableGenerateBalls(false);
            }
        }
    }

    private void DestroyBalls() {
        if (GameObject.Find("DirectionalLight").GetComponent<Light>().intensity > 0f) {
            GameObject.Find("DirectionalLight").GetComponent<Light>().intensity -= 0.02f;
        }

        if (indexesForDelete.Count > 0) {
            if (timerDestroyBall < 0) {
                this.DestroyBall();
                if (indexesForDelete.Count <= 0) {
                    timerDestroyBall = timeDelayGenerate;
                } else {
                    timerDestroyBall = timeDestroyBall;
                }
            } else {
                this.timerDestroyBall -= Time.deltaTime;
            }
        } else if (timerDestroyBall < 0) {
                timerDestroyBall = 0f;
                this.destroyBalls = false;
                indexesForDelete.Clear();
                if (GameObject.Find("LevelManager").GetComponent<LevelManager>().GetCameraIsChange()) {
                    GameObject.Find("CameraRotate").transform.Find("Camera").GetComponent<ControlCameraGame>().ReturnCameraToMainPoint();
                    GameObject.Find("LevelManager").GetComponent<LevelManager>().SetCameraIsChange(false);
                }
            } else {
                this.timerDestroyBall -= Time.deltaTime;
            }
    }

    public void SetStepCountGenerate(int count) {
        this.stepCountGenerate = count;
    }

    private void CreateBall() {
        if (!endGame) {
            int k, i, j;
            // While at most half the board is filled, random cells are tried until a free one
            // turns up. k maps to row k / boardHorizontal and column k % boardHorizontal; for
            // example, with boardHorizontal 9, k = 40 gives row 4, column 4.
            if (this.countBalls <= this.maxCountBalls / 2) {
                k = Random.Range(0, maxCountBalls);
                i = k / boardHorizontal;
                j = k % boardHorizontal;
                while (Board.GetComponent<Matrix>().GetCell(i, j).GetStateCell()) {
                    k = Random.Range(0, maxCountBalls);
                    i = k / boardHorizontal;
                    j = k % boardHorizontal;
                }
                CreateObj(i, j);

            } else if (this.countBalls < this.maxCountBalls) {
                int counter = 0;
                for (i = 0; i < boardVertical; i++) {
                    j = Board.GetComponent<Matrix>().FindFreeCellInRow(i);
                    if (j == -1) {
                        indexFreeCellInRow[i] = -1;
                    } else {
                        counter++;
                        indexFreeCellInRow[i] = j;
                    }
                }

                if (counter > 0) {
                    // With more than three candidate rows a random one is picked by retry; with
                    // one to three, the topmost is used. The column is always the leftmost free
                    // one in that row.
                    if (counter > 3) {
                        i = Random.Range(0, boardVertical);
                        while (indexFreeCellInRow[i] == -1) {
                            i = Random.Range(0, boardVertical);
                        }
                    } else {
                        for (i = 0; indexFreeCellInRow[i] == -1; i++) ;
                    }

                    j = indexFreeCellInRow[i];
                    CreateObj(i, j);
                } else {
                    // No free cell in any row ends the game, as does a full ball count below.
                    GameObject.Find("UserInterface").GetComponent<Menu>().EndGame(false);
                }
            } else {
                GameObject.Find("UserInterface").GetComponent<Menu>().EndGame(false);
            }
        }
    }

    private void CreateObj(int i , int j) {
        // Objects and types are parallel lists: the same index k picks the prefab and the type
        // string written into the cell, so types needs at least Objects.Count entries.
        int k = Random.Range(0, Objects.Count);
        GameObject obj;
        GameObject flashObj = (GameObject)Instantiate(FlashLighting);
        Vector3 position;
        position = Board.transform.Find(Board.GetComponent<Matrix>().GetCell(i, j).GetNameCell()).transform.position;
        // The flash and the ball keep their prefab heights and take only the cell's horizontal
        // position.
        position.y = flashObj.transform.position.y;
        flashObj.transform.position = position;
        SoundMaster.Play2D(soundFlash, "SoundBallFlash", 1f, 0f);
        
        obj = (GameObject)Instantiate(Objects[k]);
        obj.name = nameBall + idGenerateName.ToString();
        // Parenting under this object lets DestroyBall find the ball by name with transform.Find.
        obj.transform.parent = this.gameObject.transform;
        position = Board.transform.Find(Board.GetComponent<Matrix>().GetCell(i, j).GetNameCell()).transform.position;
        position.y = obj.transform.position.y;
        obj.transform.position = position;
        this.countBalls++;
        idGenerateName++;
        // Filling the last cell ends the game at once.
        if (countBalls == this.maxCountBalls) {
            GameObject.Find("UserInterface").GetComponent<Menu>().EndGame(false);
        }

        if (isMainMenu) {
            List<int> indexes = new List<int>();
            indexes.Add(i);
            indexes.Add(j);
            indexesForDelete.Add(indexes);
        }

        // The cell must hold the ball's name and type before CheckOnRemove, because a queued
        // removal later reads the name back out of the cell.
        Board.GetComponent<Matrix>().GetCell(i, j).SetDataCell(obj.name, types[k], true);
        GameObject.Find("LevelManager").GetComponent<LevelManager>().CheckOnRemove(Board.GetComponent<Matrix>().GetCell(i,j).GetNameCell(), types[k]);
    }

    public int GetCountBalls() {
        return this.countBalls;
    }
    
    /// <summary>
    /// Frees the cell at the front of the queue and uses the content name it held to find the child
    /// ball. It then starts that ball's rise-and-burst removal; the DestroyBall component destroys
    /// the object itself later.
    /// </summary>
    private void DestroyBall() {
        this.transform.Find(Board.GetComponent<Matrix>().ResetCellAndGetContentName(indexesForDelete[0][0], indexesForDelete[0][1])).GetComponent<DestroyBall>().Destroy();
        indexesForDelete.RemoveAt(0);
        this.countBalls--;
    }

    /// <summary>
    /// Takes the list by reference, not a copy, and switches Update to DestroyBalls. Index 0 is the
    /// cell whose ball triggered the line, so that ball goes first.
    /// </summary>
    public void RemoveBalls(List<List<int>> indexes) {
        this.destroyBalls = true;
        this.indexesForDelete = indexes;
    }

}
