/*
 * Holds one board cell's state: whether it is occupied, its fixed name, and the name and type of
 * the ball in it. Matrix creates and stores the cells, and the InitCell overloads, SetDataCell and
 * ResetCell each write a subset of those fields.
 */
using UnityEngine;

public class Cell {
    private bool stateCell;
    private string nameCell;
    private string nameContent;
    private string typeContent;

    public Cell() {
        this.stateCell = false;
        this.nameCell = string.Empty;
        this.nameContent = string.Empty;
    }

    /// <summary>
    /// Frees the cell and marks content and type as unknown but keeps nameCell, so name lookups
    /// still find the cell.
    /// </summary>
    public void ResetCell() {
        this.stateCell = false;
        this.nameContent = "unknown";
        this.typeContent = "unknown";
    }

    public void InitStateCell(bool state) {
        this.stateCell = state;
    }

    public void InitCellContent(string s) {
        this.nameContent = s;
    }

    public void InitCellTypeContent(string s) {
        this.typeContent = s;
    }

    public void InitCell(string nameC, bool state) {
        this.nameCell = nameC;
        this.stateCell = state;
    }

    public void InitCell(string nameC, string nameCon, bool state) {
        this.nameCell = nameC;
        this.nameContent = nameCon;
        this.stateCell = state;
    }

    public void InitCell(string nameC, string nameCon, string typeC, bool state) {
        this.nameCell = nameC;
        this.nameContent = nameCon;
        this.typeContent = typeC;
        this.stateCell = state;
    }

    /// <summary>
    /// Sets content, type and occupancy without touching the cell name; this is how a ball is
    /// placed into a cell.
    /// </summary>
    public void SetDataCell(string nameCon, string typeC, bool state) {
        this.nameContent = nameCon;
        this.typeContent = typeC;
        this.stateCell = state;
    }

    public string GetNameCell() {
        return this.nameCell;
    }

    public bool GetStateCell() {
        return this.stateCell;
    }

    public string GetNameContent() {
        return this.nameContent;
    }

    public string GetTypeContent() {
        return this.typeContent;
    }

}
