// Stand-in for CSLA .NET's business object base classes: registered properties kept in a field
// store, object state (new, dirty, deleted) and n-level undo (BeginEdit, CancelEdit, ApplyEdit).
using System.Collections.ObjectModel;
using Csla.Core;

namespace Csla.Core
{
    public interface IUseApplicationContext
    {
        ApplicationContext ApplicationContext { get; set; }
    }

    public interface IEditableObjectState
    {
        bool IsNew { get; }
        bool IsDirty { get; }
        bool IsDeleted { get; }
        void MarkOld();
    }

    public abstract class BusinessObject : IUseApplicationContext
    {
        private Dictionary<string, object> _fields = new();

        protected ApplicationContext ApplicationContext { get; private set; }
        ApplicationContext IUseApplicationContext.ApplicationContext { get => ApplicationContext; set => ApplicationContext = value; }

        protected static PropertyInfo<P> RegisterProperty<P>(string name) => new(name);

        protected P GetProperty<P>(PropertyInfo<P> property) =>
            _fields.TryGetValue(property.Name, out var value) ? (P)value : default;

        protected void LoadProperty<P>(PropertyInfo<P> property, P value) => _fields[property.Name] = value;

        internal Dictionary<string, object> CopyFields() => new(_fields);
        internal void RestoreFields(Dictionary<string, object> fields) => _fields = fields;

        public virtual void MarkOld() { }
    }
}

namespace Csla
{
    public class PropertyInfo<T>(string name)
    {
        public string Name { get; } = name;
    }

    public abstract class ReadOnlyBase<T> : BusinessObject where T : ReadOnlyBase<T> { }

    public abstract class BusinessBase<T> : BusinessObject, IEditableObjectState where T : BusinessBase<T>
    {
        private readonly Stack<(Dictionary<string, object> Fields, bool IsDirty)> _editLevels = new();

        public bool IsNew { get; private set; } = true;
        public bool IsDirty { get; private set; } = true;
        public bool IsDeleted { get; private set; }

        /// <summary>
        /// Unlike CSLA, which also checks write authorization, runs business rules and raises
        /// PropertyChanged, this stub only stores the value and marks the object dirty.
        /// </summary>
        protected void SetProperty<P>(PropertyInfo<P> property, P value)
        {
            if (Equals(GetProperty(property), value))
                return;
            LoadProperty(property, value);
            IsDirty = true;
        }

        /// <summary>
        /// CSLA also snapshots child objects; this stub copies only this object's own field
        /// dictionary.
        /// </summary>
        public void BeginEdit() => _editLevels.Push((CopyFields(), IsDirty));

        public void CancelEdit()
        {
            if (_editLevels.TryPop(out var level))
            {
                RestoreFields(level.Fields);
                IsDirty = level.IsDirty;
            }
        }

        public void ApplyEdit() => _editLevels.TryPop(out _);

        public override void MarkOld() => (IsNew, IsDirty) = (false, false);

        internal void MarkDeleted() => IsDeleted = true;
    }

    public abstract class ReadOnlyListBase<T, C> : Collection<C>, IUseApplicationContext where T : ReadOnlyListBase<T, C>
    {
        protected ApplicationContext ApplicationContext { get; private set; }
        ApplicationContext IUseApplicationContext.ApplicationContext { get => ApplicationContext; set => ApplicationContext = value; }
    }

    public abstract class BusinessListBase<T, C> : Collection<C>, IUseApplicationContext
        where T : BusinessListBase<T, C> where C : BusinessBase<C>
    {
        private readonly List<C> _deletedList = new();

        protected ApplicationContext ApplicationContext { get; private set; }
        ApplicationContext IUseApplicationContext.ApplicationContext { get => ApplicationContext; set => ApplicationContext = value; }

        /// <summary>A removed child that is already stored waits here to be deleted on save.</summary>
        protected override void RemoveItem(int index)
        {
            var child = this[index];
            if (!child.IsNew)
            {
                child.MarkDeleted();
                _deletedList.Add(child);
            }
            base.RemoveItem(index);
        }

        /// <summary>Deletes the removed children, then inserts or updates the others, through their own operations.</summary>
        protected void Child_Update(params object[] parameters)
        {
            var portal = ApplicationContext.GetRequiredService<IChildDataPortal<C>>();
            foreach (var child in _deletedList)
                portal.UpdateChild(child, parameters);
            _deletedList.Clear();
            foreach (var child in this)
                portal.UpdateChild(child, parameters);
        }
    }

    public abstract class NameValueListBase<K, V> : Collection<NameValueListBase<K, V>.NameValuePair>
    {
        public class NameValuePair(K key, V value)
        {
            public K Key { get; } = key;
            public V Value { get; } = value;
        }
    }
}
