/*
 * Maps error-handler names to handler kinds and to C++ exception class names, and defines code
 * nodes that emit C++ try, catch, rethrow and std::exception translation blocks. HandlerNameToId
 * turns a text identifier into an ErrorHandlerType, and GetExceptionClassName turns that type into
 * the atl class that CatchNode writes into its catch clause. TryNode and CatchNode each emit only
 * their own keyword line followed by their Body, so the generated C++ is valid only when catch
 * nodes are emitted directly after the try node.
 */
using System;

namespace WelreVio.CodeGeneration
{
	internal static class ErrorHandlerHelper
	{
		/// <summary>
		/// Trims surrounding whitespace, then matches case-sensitively: " IO_ERROR " gives IOError,
		/// while "io_error" or any unlisted text throws CodeGenException. No name here maps to
		/// CancellationError.
		/// </summary>
		public static ErrorHandlerType HandlerNameToId( string handlerName )
		{
			handlerName = handlerName.Trim();
			switch ( handlerName )
			{
			case "DOMAIN_ERROR":
				return ErrorHandlerType.DomainError;
			case "IO_ERROR":
				return ErrorHandlerType.IOError;
			case "ASSERTION_ERROR":
				return ErrorHandlerType.AssertionError;
			case "LICENSE_ERROR":
				return ErrorHandlerType.LicenseError;
			case "RUNTIME_ERROR":
				return ErrorHandlerType.RuntimeError;
			case "SYSTEM_ERROR":
				return ErrorHandlerType.SystemError;
			case "ANY_ERROR":
				return ErrorHandlerType.AnyError;

			default:
				throw new CodeGenException( string.Format( "Unknown error type identifier: \"{0}\".", handlerName ) );
			}
		}

		/// <summary>
		/// True only for AssertionError, LicenseError and AnyError; every other kind, including
		/// CancellationError, gives false.
		/// </summary>
		public static bool IsRethrowing( ErrorHandlerType errorType )
		{
			switch ( errorType )
			{
			case ErrorHandlerType.AssertionError:
			case ErrorHandlerType.LicenseError:
			case ErrorHandlerType.AnyError:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// AnyError maps to atl::Error and every other listed kind to its own atl class; a value
		/// outside the listed cases throws CodeGenException.
		/// </summary>
		public static string GetExceptionClassName( ErrorHandlerType errorType )
		{
			switch ( errorType )
			{
			case ErrorHandlerType.DomainError:
				return "atl::DomainError";

			case ErrorHandlerType.IOError:
				return "atl::IoError";

			case ErrorHandlerType.AssertionError:
				return "atl::AssertionError";

			case ErrorHandlerType.LicenseError:
				return "atl::LicenseError";

			case ErrorHandlerType.RuntimeError:
				return "atl::RuntimeError";

			case ErrorHandlerType.SystemError:
				return "atl::SystemError";

			case ErrorHandlerType.CancellationError:
				return "atl::CancellationError";

			case ErrorHandlerType.AnyError:
				return "atl::Error";

			default:
				throw new CodeGenException( string.Format( "Unable to assign native error class for error type. Unknown error handler type: \"{0}\".", errorType ) );
			}
		}
	}

	internal class TryNode : StatementWrappingNode
	{
		public TryNode( CodeNode parent )
			: base( parent )
		{
		}

		public override void Emit( CodeBuilder code )
		{
			code.AppendCodeLine( CodeClass.Structuring, "try" );
			Body.Emit( code );
		}
	}

	internal class CatchNode : StatementWrappingNode
	{
		readonly ErrorHandlerType errorType;


		public CatchNode( ErrorHandlerType errorType, CodeNode parent )
			: base( parent )
		{
			this.errorType = errorType;
		}

		public ErrorHandlerType ErrorType { get { return errorType; } }

		/// <summary>
		/// Runs the base connection processing with a state whose scopes are a ScopeInternalState
		/// built around Body, so connections made inside the handler body are resolved against that
		/// scope.
		/// </summary>
		public override void ProcessConnections( ConnectionsState state )
		{
			var newStateWrapper = new ScopeInternalState( Body );
			var newState = new ConnectionsState( state, newStateWrapper, newStateWrapper );

			base.ProcessConnections( newState );
		}

		public override void Emit( CodeBuilder code )
		{
			// The caught reference is unnamed, so the handler body cannot inspect the exception;
			// for example, IOError produces "catch( const atl::IoError& )".
			code.AppendCodeLine( CodeClass.Structuring, "catch( const {0}& )", ErrorHandlerHelper.GetExceptionClassName( errorType ) );
			Body.Emit( code );
		}
	}

	internal class StdExceptionTranslateNode : StatementWrappingNode
	{
		public StdExceptionTranslateNode( CodeNode parent )
			: base( parent )
		{
		}

		/// <summary>
		/// Wraps Body in a try and turns any std::exception escaping it into atl::SystemError
		/// carrying ex.what(), with the throw indented inside its own braces.
		/// </summary>
		public override void Emit( CodeBuilder code )
		{
			code.AppendCodeLine( CodeClass.Structuring, "try" );
			Body.Emit( code );
			code.AppendCodeLine( CodeClass.Structuring, "catch( const std::exception& ex )" );
			code.AppendCodeLine( CodeClass.Structuring, "{" );
			code.AddIndent();
			code.AppendCodeLine( CodeClass.Normal, "throw atl::SystemError(ex.what());" );
			code.RemoveIndent();
			code.AppendCodeLine( CodeClass.Structuring, "}" );
		}
	}

	internal class RethrowNode : CodeNode
	{
		public RethrowNode( CodeNode parent )
			: base( parent )
		{
		}

		/// <summary>
		/// A bare C++ throw rethrows the exception currently being handled, so this node is
		/// meaningful only when emitted inside a catch body.
		/// </summary>
		public override void Emit( CodeBuilder code )
		{
			code.AppendCodeLine( CodeClass.Normal, "throw;" );
		}
	}
}
