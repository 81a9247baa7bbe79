using System;

namespace tallaTra.AdvancedDataGridView
{
    /// <summary>
    /// Stops the grid from redrawing for the life of the using block and repaints it once at the
    /// end.
    /// </summary>
    internal sealed class FreeFlickerDrawingUpdate : IDisposable
    {
        private readonly AdvancedDataGridView _grid;

        public FreeFlickerDrawingUpdate(AdvancedDataGridView grid)
        {
            _grid = grid;
            _grid.SuspendDrawing();
        }

        public void Dispose()
        {
            _grid.ResumeDrawing();
        }
    }
}
