/*
 * Tracks selection of list item views, which become selected on pointer press and report every
 * change through static events. Also defines event argument types for binding an item to its
 * presenter object and for cancellable actions.
 */
using Battlehub.Utils;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Battlehub.UIControls
{
    public class ItemContainer : MonoBehaviour, IPointerDownHandler
    {
        public int Index { get; set; }
        public object Item { get; set; }

        private bool m_isSelected;
        /// <summary>
        /// Events fire only on a real change, so setting the same value twice raises nothing the
        /// second time; the container itself is passed as the sender.
        /// </summary>
        public virtual bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                if(m_isSelected != value)
                {
                    m_isSelected = value;
                    if(m_isSelected)
                    {
                        if(Selected != null)
                        {
                            Selected(this, EventArgs.Empty);
                        }
                    }
                    else
                    {
                        if(Unselected != null)
                        {
                            Unselected(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These events are static, so one handler hears every container and must tell them apart
        /// by the sender.
        /// </summary>
        public static event EventHandler Selected;
        public static event EventHandler Unselected;

        /// <summary>
        /// A press only ever selects; clearing selection is left to whoever sets IsSelected to
        /// false.
        /// </summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            IsSelected = true;
        }
    }

    public class ItemDataBindingEventArgs : EventArgs
    {
        public object Item
        {
            get;
            private set;
        }

        public GameObject ItemPresenter
        {
            get;
            private set;
        }

        public ItemDataBindingEventArgs(object item, GameObject itemPresenter)
        {
            Item = item;
            ItemPresenter = itemPresenter;
        }
    }

    public class CancelEventArgs : EventArgs
    {
        public bool Cancel
        {
            get;
            set;
        }
    }
}
