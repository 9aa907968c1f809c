/*
 * Keeps the logical board: a grid of Cell objects, rows by columns, recording which cells are
 * occupied and the name and type of the ball in each. Other components address cells either by
 * [row, column] or by cell name, which matches the board's child objects and colliders; name
 * lookups scan the whole grid. Balls fills and frees cells when spawning and removing, and
 * LevelManager moves contents and tests types for its line checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Matrix : MonoBehaviour {

    private List<List<Cell>> matrix;
    private bool matrixIsInit;

    public string namePoly;
    public int vertical;
    public int horizontal;

    void Start() {
        matrixIsInit = false;
        matrix = new List<List<Cell>>();
        // GetCell and the other lookups only work after this has run.
        InitMatrix(vertical, horizontal);
    }

    void Update() {

    }

    /// <summary>
    /// Reads the content name before the reset, since the reset overwrites it with unknown.
    /// </summary>
    public string ResetCellAndGetContentName(int i, int j) {
        string name = this.matrix[i][j].GetNameContent();
        this.matrix[i][j].ResetCell();
        return name;
    }

    public bool CheckTypeCell(int i, int j, string typeC) {
        bool state = false;
        if (this.matrix[i][j].GetTypeContent() == typeC) {
            state = true;
        }
        return state;
    }

    /// <summary>
    /// Returns a new [row, column] list, or [-1, -1] when no cell has that name.
    /// </summary>
    public List<int> GetIndexesCell(string nameCell) {
        List<int> indexes = new List<int>();
        indexes.Add(-1);
        indexes.Add(-1);

        for (int i = 0; i < vertical; i++) {
            for (int j = 0; j < horizontal; j++) {
                if (matrix[i][j].GetNameCell() == nameCell) {
                    indexes[0] = i;
                    indexes[1] = j;
                    return indexes;
                }
            }
        }
        return indexes;
    }

    /// <summary>
    /// Finds the target cell by its name and the source cell by its content name; if several cells
    /// match, the last one in row order wins. On success the content and type move to the target,
    /// the source is freed and the moved type is returned. Otherwise nothing changes and unknown is
    /// returned.
    /// </summary>
    public string SetDataOnNewCell(string nameNewCell, string nameContentOldCell) {
        string type = "unknown";
        int i = -1;
        int j = -1;
        int k = -1;
        int l = -1;

        for (int j1 = 0; j1 < vertical; j1++) {
            for(int j2 = 0; j2 < horizontal; j2++) {
                if (matrix[j1][j2].GetNameCell() == nameNewCell) {
                    i = j1;
                    j = j2;
                }
                if (matrix[j1][j2].GetNameContent() == nameContentOldCell) {
                    k = j1;
                    l = j2;
                }
            }
        }

        if (i != -1 && j != -1 && k != -1 && l != -1) {
            this.matrix[i][j].SetDataCell(nameContentOldCell, this.matrix[k][l].GetTypeContent(), true);
            this.matrix[k][l].ResetCell();
            type = this.matrix[i][j].GetTypeContent();
        }

        return type;
    }

    /// <summary>
    /// A name that matches no cell reports occupied, so that hit is never taken as a free target.
    /// </summary>
    public bool GetStateCellByName(string name) {
        bool state = true;
        for (int i = 0; i < vertical; i++) {
            for (int j = 0; j < horizontal; j++) {
                if (matrix[i][j].GetNameCell() == name) {
                    return matrix[i][j].GetStateCell();
                }
            }
        }
        return state;
    }

    /// <summary>
    /// Leftmost free column in row i, or -1 when the row is full.
    /// </summary>
    public int FindFreeCellInRow(int i) {
        int stepJ = -1;
        for (int j = 0; j < horizontal; j++) {
            if (!matrix[i][j].GetStateCell()) {
                stepJ = j;
                break;
            }
        }
        return stepJ;
    }

    public bool CheckCellOccupied(int i, int j) {
        return matrix[i][j].GetStateCell();
    }

    public Cell GetCell(int i, int j) {
        return matrix[i][j];
    }

    /// <summary>
    /// Names run row by row from 1, so with horizontal 9, cell [1][0] is namePoly plus 10. Every
    /// cell starts free with content and type unknown. The scans elsewhere assume v and h equal
    /// vertical and horizontal.
    /// </summary>
    public void InitMatrix(int v, int h) {
        int temp = 1;
        for (int i = 0; i < v; i++) {
            List<Cell> vec = new List<Cell>();
            for (int j = 0; j < h; j++) {
                string nameTemp = this.namePoly + temp.ToString();
                Cell cell = new Cell();
                cell.InitCell(nameTemp, "unknown", "unknown", false);
                temp++;
                vec.Add(cell);
            }
            this.matrix.Add(vec);
        }
        this.matrixIsInit = true;
    }

    /// <summary>
    /// Logs one line per row of (content type) pairs; does nothing before InitMatrix.
    /// </summary>
    public void ShowMatrix() {
        if (this.matrixIsInit) {
            for (int i = 0; i < vertical; i++) {
                string debugString = string.Empty;
                for (int j = 0; j < horizontal; j++) {
                    debugString += " (" + this.matrix[i][j].GetNameContent() + " " + this.matrix[i][j].GetTypeContent() + ")";
                }
                Debug.Log(debugString);
            }
        }
    }

}
