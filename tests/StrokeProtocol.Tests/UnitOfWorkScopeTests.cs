/*
 * Checks how UnitOfWorkScope nests. A Required scope reuses the enclosing context and points to it
 * as its parent, a RequiresNew scope owns a context that ends with it, and a Suppress scope has
 * none. The Disposed probe watches the context's connection to show which scope closed which
 * context, and Current is checked as scopes close.
 */
using System;
using System.Data.Entity;
using Xunit;
using static StrokeProtocol.UnitOfWorkScope;

namespace StrokeProtocol.Tests
{
    public class UnitOfWorkScopeTests
    {
        /// <summary>
        /// Hooks the connection's Disposed event and returns a probe that reports whether it has
        /// fired; the context must be a DbContext for the cast.
        /// </summary>
        private static Func<bool> Disposed(IfpStrokeProtocolDbContext context)
        {
            bool disposed = false;
            ((DbContext)context).Database.Connection.Disposed += (s, e) => disposed = true;
            return () => disposed;
        }

        [Fact]
        public void RequiredSharesTheParentsContextAndDisposeRestoresTheParent()
        {
            using (var outer = new UnitOfWorkScope())
            {
                var outerDisposed = Disposed(outer.DbContext);
                using (var inner = new UnitOfWorkScope(UnitOfWorkScopeOption.Required))
                {
                    Assert.Same(outer.DbContext, inner.DbContext);
                    Assert.Same(outer, inner.ParentScope);
                    Assert.Same(inner, UnitOfWorkScope.Current);
                }
                Assert.Same(outer, UnitOfWorkScope.Current);
                // Closing the inner Required scope must leave the shared context open, since the
                // outer scope still owns it.
                Assert.False(outerDisposed());
                Assert.NotNull(outer.DbContext);
            }
            Assert.Null(UnitOfWorkScope.Current);
        }

        [Fact]
        public void RequiresNewOwnsAndDisposesItsOwnContext()
        {
            using (var outer = new UnitOfWorkScope())
            {
                Func<bool> innerDisposed;
                using (var inner = new UnitOfWorkScope(UnitOfWorkScopeOption.RequiresNew))
                {
                    Assert.NotSame(outer.DbContext, inner.DbContext);
                    innerDisposed = Disposed(inner.DbContext);
                }
                // The RequiresNew scope disposed its own context on exit while the outer one stays
                // Current.
                Assert.True(innerDisposed());
                Assert.Same(outer, UnitOfWorkScope.Current);
            }
        }

        [Fact]
        public void SuppressHasNoContextAndCannotSave()
        {
            using (new UnitOfWorkScope())
            using (var suppressed = new UnitOfWorkScope(UnitOfWorkScopeOption.Suppress))
            {
                Assert.Null(suppressed.DbContext);
                Assert.Throws<InvalidOperationException>(() => suppressed.SaveChanges());
                // A scope opened with default options inside a Suppress scope still gets a context
                // of its own.
                using (var inner = new UnitOfWorkScope())
                    Assert.NotNull(inner.DbContext);
            }
        }
    }
}
