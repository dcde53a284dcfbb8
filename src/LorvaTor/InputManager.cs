using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Turns the mouse drag into a vector on the table plane: screen x to world x, screen y to
    /// world z.
    /// </summary>
    public class InputManager : LifeCycleAttacher, IUpdateEvents
    {
        public float DragMultiplier = 0.1f;
        private Vector3 m_PressPosition;

        public void OnUpdate_Update()
        {
            if (Input.GetMouseButtonDown(0))
                m_PressPosition = Input.mousePosition;
        }

        /// <summary>
        /// The drag from where the button was pressed, while it is held; zero otherwise.
        /// </summary>
        public Vector3 GetDraggedVector()
        {
            if (!Input.GetMouseButton(0))
                return Vector3.zero;
            Vector3 drag = Input.mousePosition - m_PressPosition;
            return new Vector3(drag.x, 0, drag.y) * DragMultiplier;
        }
    }
}
