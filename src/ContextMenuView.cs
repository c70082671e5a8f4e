/*
 * Adds copy and paste support to a Xamarin.Forms view by holding delegates for the actions and for
 * whether each is currently possible. Assigning any of the four properties raises PropertyChanged
 * only when the new delegate differs from the stored one. RequestMenu logs the point and passes
 * it, wrapped in ContextMenuEventArgs, to whatever handler is assigned to MenuRequested.
 */
using System;
using Xamarin.Forms;

namespace DalsaRio
{
    public class ContextMenuView : View
    {
        public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs args);
        /// <summary>
        /// This is a public delegate field, not an event, so outside code can replace or invoke it
        /// directly. When nothing is assigned, RequestMenu only writes the log line.
        /// </summary>
        public ContextMenuEventHandler MenuRequested;

        Func<bool> couldPaste;
        public Func<bool> CouldPaste
        {
            get => couldPaste;
            set
            {
                // Delegates compare equal when they share target and method, so assigning an
                // equivalent delegate again raises no notification.
                if (Equals(couldPaste, value)) return;
                couldPaste = value;
                OnPropertyChanged(nameof(CouldPaste));
            }
        }

        Func<bool> couldCopy;
        public Func<bool> CouldCopy
        {
            get => couldCopy;
            set
            {
                if (Equals(couldCopy, value)) return;
                couldCopy = value;
                OnPropertyChanged(nameof(CouldCopy));
            }
        }

        Action paste;
        public Action Paste
        {
            get => paste;
            set
            {
                if (Equals(paste, value)) return;
                paste = value;
                OnPropertyChanged(nameof(Paste));
            }
        }

        Action copy;
        public Action Copy
        {
            get => copy;
            set
            {
                if (Equals(copy, value)) return;
                copy = value;
                OnPropertyChanged(nameof(Copy));
            }
        }

        public void RequestMenu(object sender, Point point)
        {
            Console.WriteLine($"RequestMenu ({point.X}, {point.Y})");
            // The args object only carries the point. Callers decide which coordinate space that
            // point is in.
            MenuRequested?.Invoke(sender, new ContextMenuEventArgs(point));
        }
    }

    public class ContextMenuEventArgs : EventArgs
    {
        public Point Point { get; private set; }

        public ContextMenuEventArgs(Point point)
        {
            Point = point;
        }
    }
}
