// Stand-in for the host's ODT script interpreter: com.quavanex.catjsystem.catjsyscriptengine.CATScriptInterpretor (C# scripts over Roslyn scripting).
using System;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Scripting;

namespace com.quavanex.catjsystem.catjsyscriptengine
{
    public class CATScriptInterpretor
    {
        // Runs C# statements with iOdt's public members as globals; a bare call Name(...) goes to iOdt's SCRIPT_Name(...).
        // Compile errors throw CompilationErrorException; what the script throws comes out as is.
        public virtual void run(string iScript, object iOdt)
        {
            Type type = iOdt.GetType();
            SyntaxNode root = CSharpSyntaxTree.ParseText(iScript, new CSharpParseOptions(kind: SourceCodeKind.Script)).GetRoot();
            root = root.ReplaceNodes(root.DescendantNodes().OfType<InvocationExpressionSyntax>().Select(i => i.Expression).OfType<IdentifierNameSyntax>()
                .Where(n => type.GetMethods().Any(m => m.Name == "SCRIPT_" + n.Identifier.Text)),
                (n, _) => SyntaxFactory.IdentifierName("SCRIPT_" + n.Identifier.Text).WithTriviaFrom(n));
            ScriptOptions options = ScriptOptions.Default.WithReferences(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location.Length > 0));
            CSharpScript.RunAsync(root.ToFullString(), options, iOdt, type).GetAwaiter().GetResult();
        }
    }
}
