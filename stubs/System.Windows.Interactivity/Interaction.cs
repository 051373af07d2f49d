// Stand-in for System.Windows.Interactivity (Blend behaviours library, not served here): the
// attached Interaction.Triggers collection, EventTrigger and TargetedTriggerAction<T>, the members
// TelviRo.UI.WPFClient uses (CloseWindowAction and WindowOptions.xaml).
using System;
using System.Reflection;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Holds the triggers attached to an element. Set from XAML as Interaction.Triggers; the
    /// collection is created on first read and attached to its element.
    /// </summary>
    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    /// <summary>
    /// The triggers of one element. Each trigger added is attached to that element.
    /// </summary>
    public class TriggerCollection : FreezableCollection<TriggerBase>
    {
        private readonly DependencyObject associatedObject;

        internal TriggerCollection(DependencyObject associatedObject)
        {
            this.associatedObject = associatedObject;
            ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                    foreach (TriggerBase trigger in e.NewItems) trigger.Attach(this.associatedObject);
                if (e.OldItems != null)
                    foreach (TriggerBase trigger in e.OldItems) trigger.Detach();
            };
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerCollection(associatedObject);
        }
    }

    /// <summary>
    /// The actions run by one trigger. Each action added is attached to the trigger's element.
    /// </summary>
    public class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new TriggerActionCollection();
        }
    }

    [Markup.ContentProperty("Actions")]
    public abstract class TriggerBase : Freezable
    {
        private static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register("ShadowActions", typeof(TriggerActionCollection), typeof(TriggerBase));

        protected TriggerBase()
        {
            SetValue(ActionsProperty, new TriggerActionCollection());
        }

        public DependencyObject AssociatedObject { get; private set; }

        public TriggerActionCollection Actions
        {
            get { return (TriggerActionCollection)GetValue(ActionsProperty); }
        }

        internal void Attach(DependencyObject obj)
        {
            AssociatedObject = obj;
            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }

        /// <summary>
        /// Runs every action in order, each on this trigger's element.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions)
            {
                action.CallInvoke(AssociatedObject, parameter);
            }
        }
    }

    /// <summary>
    /// Fires when the named CLR event of SourceObject (or of the element, when none is set) is
    /// raised; a bound SourceObject is followed when it changes. The event's handler type must take
    /// (object, EventArgs-derived).
    /// </summary>
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new PropertyMetadata(Source_Changed));

        public static readonly DependencyProperty SourceObjectProperty =
            DependencyProperty.Register("SourceObject", typeof(object), typeof(EventTrigger), new PropertyMetadata(Source_Changed));

        private object subscribedSource;
        private EventInfo subscribedEvent;
        private Delegate handler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public object SourceObject
        {
            get { return GetValue(SourceObjectProperty); }
            set { SetValue(SourceObjectProperty, value); }
        }

        protected override void OnAttached()
        {
            Subscribe();
        }

        protected override void OnDetaching()
        {
            Unsubscribe();
        }

        private static void Source_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            trigger.Unsubscribe();
            trigger.Subscribe();
        }

        private void Subscribe()
        {
            object source = SourceObject ?? AssociatedObject;
            if (source == null || string.IsNullOrEmpty(EventName))
                return;
            EventInfo eventInfo = source.GetType().GetEvent(EventName);
            if (eventInfo == null)
            {
                // The element itself stands in while a bound source is not there yet (e.g. before
                // the DataContext is set); only a given source must have the event.
                if (SourceObject != null)
                    throw new ArgumentException(string.Format("{0} has no event {1}.", source.GetType().Name, EventName));
                return;
            }

            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this,
                typeof(EventTrigger).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(source, handler);
            subscribedSource = source;
            subscribedEvent = eventInfo;
        }

        private void Unsubscribe()
        {
            if (subscribedSource != null)
            {
                subscribedEvent.RemoveEventHandler(subscribedSource, handler);
                subscribedSource = null;
                subscribedEvent = null;
                handler = null;
            }
        }

        private void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }
    }

    public abstract class TriggerAction : Freezable
    {
        public DependencyObject AssociatedObject { get; private set; }

        internal void CallInvoke(DependencyObject associatedObject, object parameter)
        {
            AssociatedObject = associatedObject;
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// An action on a target: TargetObject when set, otherwise the trigger's element.
    /// </summary>
    public abstract class TargetedTriggerAction<T> : TriggerAction where T : class
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register("TargetObject", typeof(object), typeof(TargetedTriggerAction<T>));

        public object TargetObject
        {
            get { return GetValue(TargetObjectProperty); }
            set { SetValue(TargetObjectProperty, value); }
        }

        protected T Target
        {
            get
            {
                object target = TargetObject ?? AssociatedObject;
                var typedTarget = target as T;
                if (typedTarget == null)
                    throw new InvalidOperationException(string.Format("The target of {0} is not a {1}.", GetType().Name, typeof(T).Name));
                return typedTarget;
            }
        }
    }
}
