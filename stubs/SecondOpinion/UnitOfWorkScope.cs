// Stand-in for the SecondOpinion host's unit of work (the real host cannot be had): the same nesting rules
// as the plug-in's own scope (Required shares the parent's context, RequiresNew gets its own, Suppress has none).
using System;
using System.Web;

namespace SecondOpinion
{
    public class UnitOfWorkScope : IDisposable
    {
        private const string ItemKey = "SecondOpinion.UnitOfWorkScope";

        [ThreadStatic] private static UnitOfWorkScope _CurrentScope;
        private UnitOfWorkScope _ParentScope;
        private SODbContext _DbContext;
        private bool _Disposed;

        public UnitOfWorkScope()
            : this(UnitOfWorkScopeOption.Required)
        {
        }

        public UnitOfWorkScope(UnitOfWorkScopeOption scopeOption)
        {
            _ParentScope = Current;
            Current = this;
            if (scopeOption == UnitOfWorkScopeOption.Required && _ParentScope != null && _ParentScope._DbContext != null)
                _DbContext = _ParentScope._DbContext;
            else if (scopeOption != UnitOfWorkScopeOption.Suppress)
                _DbContext = new SODbContext();
        }

        public static UnitOfWorkScope Current
        {
            get { return HttpContext.Current == null ? _CurrentScope : (UnitOfWorkScope)HttpContext.Current.Items[ItemKey]; }
            set
            {
                if (HttpContext.Current == null) _CurrentScope = value;
                else HttpContext.Current.Items[ItemKey] = value;
            }
        }

        public SODbContext DbContext
        {
            get { return _DbContext; }
        }

        public int SaveChanges()
        {
            if (_DbContext == null)
                throw new InvalidOperationException("UnitOfWorkScope.SaveChanges cannot be used when DbContext is null.");
            return _DbContext.SaveChanges();
        }

        public void Dispose()
        {
            if (_Disposed) return;
            _Disposed = true;
            _DbContext = null;
            Current = _ParentScope;
        }

        public enum UnitOfWorkScopeOption
        {
            Required,
            RequiresNew,
            Suppress
        }
    }
}
