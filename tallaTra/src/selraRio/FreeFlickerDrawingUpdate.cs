using System;

namespace tallaTra.selraRio
{
    /// <summary>
    /// Stops the grid from redrawing for the life of the using block and repaints it once at the
    /// end.
    /// </summary>
    internal sealed class FreeFlickerDrawingUpdate : IDisposable
    {
        private readonly selraRio _grid;

        public FreeFlickerDrawingUpdate(selraRio grid)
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
