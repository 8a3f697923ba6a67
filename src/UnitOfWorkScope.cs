using System;
using System.Web;

// Provides a unit of work scope for DbContext objects. 
// All calls to a DbContext within the context of a unit of work scope reference the same
// DbContext.  When the scope is disposed, the DbContext is also disposed.
// This allows business methods to be written without the concern of ensuring that the DbContext is
// properly disposed.
//
// By default, the current unit of work scope does not create a new DbContext if a unit of work scope already exists.
// This allows the current unit of work scope to be a part of a parent unit of work scope.

namespace StrokeProtocol
{
	/// <summary>
	/// Provides a unit of work scope.
	/// </summary>
	public class UnitOfWorkScope : IDisposable
	{
		/// <summary>
		/// Creates and encloses a new unit of work scope using the default scope option (Required).
		/// </summary>
		public UnitOfWorkScope()
		{
			Init( UnitOfWorkScopeOption.Required );
		}

		/// <summary>
		/// Creates and encloses a new unit of work scope using the specified scope option.
		/// </summary>
		/// <param name="scopeOption"></param>
		public UnitOfWorkScope( UnitOfWorkScopeOption scopeOption )
		{
			Init( scopeOption );
		}

		/// <summary>
		/// Returns the current unit of work scope if one has been previously created, otherwise
		/// returns null indicating that a unit of work scope has not been created yet.
		/// </summary>
		public static UnitOfWorkScope Current
		{
			get
			{
				// Inside a web request the scope is kept in the request's Items, so it follows the
				// request. Outside one it falls back to the per-thread field.
				if (HttpContext.Current == null) return _CurrentScope;
				else if (HttpContext.Current.Items["UnitOfWorkScope"] != null)
					return (UnitOfWorkScope) HttpContext.Current.Items["UnitOfWorkScope"];
				else
					return null;
			}

			set
			{
				if (HttpContext.Current == null)
					_CurrentScope = value;
				else
					HttpContext.Current.Items["UnitOfWorkScope"] = value;
			}
		}

		/// <summary>
		/// Releases the current unit of work scope and restores the previous scope.
		/// </summary>
		public void Dispose()
		{
			if ( _Disposed )
				return;

			// Set before disposing, so a second Dispose returns at once even if context disposal
			// threw.
			_Disposed = true;

			// The finally restores the parent as current even when disposing the context throws.
			try
			{
				// Only a context this scope created is disposed. A context borrowed from the
				// parent stays open for the parent.
				if ( _DbContext != null && _DbContextOwned && _DbContext is IDisposable )
					( (IDisposable) _DbContext ).Dispose();

				_DbContext = null;
			}
			finally
			{
				// remove self from current stact
				Current = _ParentScope;
			}
		}

		/// <summary>
		/// Persists all updates to the data store contained within the DbContext.
		/// </summary>
		/// <returns>
		/// The number of objects written to the underlying database.
		/// </returns>
		/// <exception cref="T:System.InvalidOperationException">Thrown if the context has been disposed.</exception>
		public int SaveChanges()
		{
			// The context is null under Suppress and after Dispose.
			if ( _DbContext == null )
				throw new InvalidOperationException( "UnitOfWorkScope.SaveChanges cannot be used when DbContext is null." );

			return _DbContext.SaveChanges();
		}

		/// <summary>
		/// The current DbContext. May return null if scope option is Suppress.
		/// </summary>
		public IfpStrokeProtocolDbContext DbContext
		{
			get { return _DbContext; }

            set { _DbContext  = value; }

		}

		/// <summary>
		/// The parent unit of work scope. Returns null if this is the root scope.
		/// </summary>
		public UnitOfWorkScope ParentScope
		{
			get { return _ParentScope; }
		}

		// initializes the current instance and sets the DbContext based on the scope option selected.
		// Requires (default): If current scope exists, this context will become a part of the current scope, otherwise a new DbContext is created.
		// RequiresNew: This context will be new and lifetime will be independent of parent scopes.
		// Suppress: This scope does not use a DbContext.
		protected void Init( UnitOfWorkScopeOption scopeOption )
		{
			// The parent must be read before this scope becomes current, or the scope would become
			// its own parent.
			_ParentScope = Current;
			Current = this;

			switch ( scopeOption )
			{
				case UnitOfWorkScopeOption.RequiresNew:
					CreateNewDbContext();
					break;
				case UnitOfWorkScopeOption.Suppress:
					_DbContext = null;
					break;
				// Covers Required and any value outside the enum. A parent under Suppress has no
				// context, so a new owned one is created.
				default:
					if ( _ParentScope != null && _ParentScope._DbContext != null )
						_DbContext = _ParentScope._DbContext;
					else
						CreateNewDbContext();
					break;
			}
		}

		/// <summary>
		/// Creates a new DbContext.
		/// </summary>
		protected virtual void CreateNewDbContext()
		{
            _DbContext = new fpStrokeProtocolDbContext();

			// Marks the context as owned, so Dispose releases it.
			_DbContextOwned = true;
		}

        public enum UnitOfWorkScopeOption
        {
            Required,
            RequiresNew,
            Suppress
        }

        // hold on to the parent once outer scope so that the "current" scope can be restored.
        protected UnitOfWorkScope _ParentScope;

        protected IfpStrokeProtocolDbContext _DbContext;
        protected bool _DbContextOwned;
        protected bool _Disposed;

        /// <summary>
        /// Used only outside a web request. Each thread keeps its own chain of scopes, which starts
        /// as null.
        /// </summary>
        [ThreadStatic] protected static UnitOfWorkScope _CurrentScope;
        
	}
}
