/*
 * Compiles a C# expression into a generated class at runtime and evaluates it against a scope
 * object. Execute builds the class source from the scope's shape, the main expression and any
 * expressions added through AddExpression. It caches the source and compiled DLL under a
 * "CompiledEvaluators" directory, and recompiles only when the stored source differs. After
 * loading, it copies scope values into the instance, binds the extra expressions to that same
 * instance and invokes Eval. Namespaces and ClassName are instance state that Execute itself
 * extends, so they change across calls.
 */
using GalraRo.Core.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace GalraRo.Core
{
    public class Evaluator
    {
        #region propriedades
        public IList<EvaluatorExpression> Expressions { get; set; } = new List<EvaluatorExpression>();
        /// <summary>
        /// Each entry becomes both a using directive in the generated source and a
        /// compilation-level using; Execute appends the namespaces of scope value types here.
        /// </summary>
        public IList<string> Namespaces { get; set; } = new List<string> { "System", "System.Collections", "System.Collections.Generic", "System.Linq", "GalraRo.Core" };
        #endregion

        /// <summary>
        /// The class name is derived from the expression's bytes, so the same expression maps to
        /// the same cached .cs and .dll files across runs.
        /// </summary>
        public Evaluator(string expression, object scope)
        {
            this.Expression = expression;
            this.Scope = scope;
            var bytes = System.Text.Encoding.UTF8.GetBytes(expression);
            this.ClassName = $"Evaluator{Convert.ToBase64String(bytes).RemoveSpecialCharacters()}";
            // Caps the name at 100 characters; Execute later appends a hash whenever the name has
            // reached this length.
            if (this.ClassName.Length > 100)
                this.ClassName = this.ClassName.Substring(0, 100);
        }

        public string ClassName { get; set; }
        public string Expression { get; set; }
        public object Result { get; set; }
        public object Scope { get; set; }

        public EvaluatorExpression AddExpression(string expression)
        {
            var item = new EvaluatorExpression(expression);
            this.Expressions.Add(item);
            var bytes = System.Text.Encoding.UTF8.GetBytes(expression);
            // Extra expressions lengthen the class name, so the same main expression with
            // different extras gets a different cache file.
            this.ClassName += Convert.ToBase64String(bytes).RemoveSpecialCharacters();
            return item;
        }

        /// <summary>
        /// A plain cast, so a boxed value type must match T exactly; an int result requested as
        /// long throws InvalidCastException.
        /// </summary>
        public T Execute<T>()
        {
            var objReturn = this.Execute();
            return (T)objReturn;
        }

        public object Execute()
        {
            try
            {
                // The "\0" separator keeps expression lists such as ("ab") and ("a","b") from
                // producing the same hash input.
                var nameSource = this.Expression + string.Concat(this.Expressions.Select(e => "\0" + e.Expression));
                // A truncated name alone could collide between long expressions, so a 64-character
                // SHA-256 hex suffix is appended, giving 164 characters. Rerunning Execute
                // reproduces the same name because the first 100 characters and the hash input are
                // unchanged.
                this.ClassName = this.ClassName.Length >= 100 ? this.ClassName.Substring(0, 100) + ComputeNameHash(nameSource) : this.ClassName;
                var classPattern = new StringBuilder();
                classPattern.AppendLine("namespace GalraRo.Core { ");
                classPattern.AppendLine($"public class {this.ClassName} {{ ");
                classPattern.AppendLine("public dynamic Result {get; set;} ");

                IList<string> scopeProperties = null;
                #region scope
                if (this.Scope != null)
                {
                    // A string scope is IEnumerable, so it takes the Data branch rather than
                    // exposing its properties.
                    var scopeStream = this.Scope as IEnumerable;
                    if (scopeStream == null)
                    {
                        // Sorting by name keeps the generated source stable between calls, which
                        // the cache comparison below depends on.
                        var scopeProperties2 = this.Scope.GetType().GetProperties().OrderBy(p => p.Name).ToList();
                        scopeProperties = new List<string>();

                        foreach (var property in scopeProperties2)
                        {
                            var propertyName = property.Name;
                            scopeProperties.Add(property.Name);

                            var objRefType = MemberHelper.GetValue(this.Scope, propertyName);
                            // The runtime type of the value is preferred over the declared type so
                            // its namespace is imported; a null value falls back to the declared
                            // property type.
                            var propertyType = objRefType?.GetType() ?? property.PropertyType;
                            if (propertyType.Namespace != null && !this.Namespaces.Contains(propertyType.Namespace))
                                this.Namespaces.Add(propertyType.Namespace);

                            classPattern.AppendLine($"public dynamic {propertyName} {{get; set;}} ");
                        }
                    }
                    else
                    {
                        var scopeType = scopeStream.GetType();
                        if (scopeType.IsGenericType)
                        {
                            var args = (scopeType).GetGenericArguments();
                            foreach (var arg in args)
                            {
                                if (!this.Namespaces.Contains(arg.Namespace))
                                    this.Namespaces.Add(arg.Namespace);
                            }
                        }
                        
                        // Enumerable scopes are exposed as a single strongly typed Data property
                        // instead of dynamic members.
                        classPattern.AppendLine($"public {ObjectExtensions.GetName(scopeType)} Data {{get; set;}} ");
                        scopeProperties = new List<string>() { "Data" };
                    }
                }
                #endregion

                classPattern.AppendLine("public dynamic Eval(){ ");
                classPattern.AppendLine($"Result = {this.Expression}; ");
                classPattern.AppendLine("return Result; } ");

                if (this.Expressions.Any())
                {
                    foreach (var expressionTarget in Expressions)
                    {
                        var expressionBytes = System.Text.Encoding.UTF8.GetBytes(expressionTarget.Expression);
                        // The method name is recomputed on every Execute and stored on the item so
                        // it can be looked up by reflection after loading.
                        expressionTarget.MethodName = $"EvalExpression{Convert.ToBase64String(expressionBytes).RemoveSpecialCharacters()}";
                        classPattern.AppendLine($"public object {expressionTarget.MethodName}() {{ ");
                        classPattern.AppendLine($"return {expressionTarget.Expression}; }}");
                    }
                }

                classPattern.AppendLine("}}");
                var headerCode = new StringBuilder();
                foreach (var nameSpace in this.Namespaces)
                    headerCode.AppendLine($"using {nameSpace};");

                var fullCode = headerCode.ToString() + classPattern.ToString();

                var bitesUnique = System.Text.Encoding.UTF8.GetBytes(fullCode);
                var hashCode = Convert.ToBase64String(bitesUnique);
                // Under ASP.NET the cache lives in the application's physical path, otherwise
                // beside the executing assembly.
                var baseDirectory = HttpContext.Current != null ? HttpContext.Current.Request.PhysicalApplicationPath : Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                baseDirectory = Path.Combine(baseDirectory, "CompiledEvaluators");
                if (!Directory.Exists(baseDirectory))
                    Directory.CreateDirectory(baseDirectory);

                #region gravar arquivo
                string currentCode = null;
                var pathExpressionFile = Path.Combine(baseDirectory, $"{this.ClassName}.cs");
                byte[] bytes = null;
                if (File.Exists(pathExpressionFile))
                {
                    currentCode = File.ReadAllText(pathExpressionFile);
                    bytes = System.Text.Encoding.UTF8.GetBytes(currentCode);
                }
                // Recompiles when no source file exists, it is empty, or its text differs from the
                // newly generated code.
                var recompile = String.IsNullOrEmpty(currentCode) || Convert.ToBase64String(bytes) != hashCode;
                #endregion

                #region compilar codigo e criar objeto
                Assembly assembly = null;
                var className = $"GalraRo.Core.{this.ClassName}";
                var dllPath = Path.Combine(Path.GetDirectoryName(pathExpressionFile), $"{Path.GetFileNameWithoutExtension(pathExpressionFile)}.dll");

                if (recompile)
                {
                    var options = new CSharpCompilationOptions(
                        outputKind: OutputKind.DynamicallyLinkedLibrary)
                            .WithOverflowChecks(true)
                            .WithOptimizationLevel(OptimizationLevel.Debug)
                            .WithPlatform(Platform.AnyCpu)
                            .WithUsings(this.Namespaces);

                    var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                    var references = (from assembly1 in assemblies where !assembly1.IsDynamic select
                                     MetadataReference.CreateFromFile(string.Format(assembly1.Location, assembly1.GetName().Name)) into reference select reference).Cast<MetadataReference>().ToList();
                    // The generated class uses dynamic, which needs Microsoft.CSharp; it is loaded
                    // explicitly when no currently loaded assembly provides it.
                    if (!references.Any(r => r.Display.Contains("Microsoft.CSharp.dll")))
                    {
                        var mscsharp = Assembly.Load("Microsoft.CSharp, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
                        if (mscsharp != null)
                            references.Add(MetadataReference.CreateFromFile(string.Format(mscsharp.Location, mscsharp.GetName().Name)));
                    }


                    var sourceCode = SourceText.From(fullCode, Encoding.UTF8);
                    // Parsed as C# 6, so expressions may use features up to that language version
                    // only.
                    var contractSyntaxTree = SyntaxFactory.ParseSyntaxTree(sourceCode, CSharpParseOptions.Default.WithLanguageVersion(LanguageVersion.CSharp6), string.Empty);
                    var compilation = CSharpCompilation.Create(Path.GetFileName(dllPath), new[] { contractSyntaxTree }, references, options);

                    var compilationResult = compilation.Emit(dllPath);

                    if (!compilationResult.Success)
                        throw new InvalidOperationException(string.Join(Environment.NewLine, compilationResult.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error).Select(d => d.ToString())));

                    // The source is written only after a successful emit, so a failed compilation
                    // leaves no cache file and the next call compiles again.
                    File.WriteAllText(pathExpressionFile, fullCode);

                    assembly = Assembly.LoadFrom(dllPath);
                }
                else
                {
                    var dllName = Path.GetFileNameWithoutExtension(dllPath);
                    // Reuses an already loaded assembly with this name, since the DLL from an
                    // earlier call in this process may already be loaded.
                    assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(asb => Path.GetFileNameWithoutExtension(asb.GetName().Name) == dllName);
                    assembly = assembly ?? Assembly.LoadFrom(dllPath);
                }
                #endregion

                var obj = assembly.CreateInstance(className);

                #region atribui escopo
                if (scopeProperties != null)
                {
                    foreach (var propertyName in scopeProperties)
                        MemberHelper.SetValue(obj, propertyName, this.Scope as IEnumerable != null ? this.Scope : MemberHelper.GetValue(this.Scope, propertyName));
                }
                #endregion

                var type = obj.GetType();
                var scopeMethod = type.GetMethod("Eval");
                if (this.Expressions.Any())
                {
                    // The extra expressions share this instance, so invoking them later sees the
                    // same scope values and Result.
                    foreach (var expression in this.Expressions)
                    {
                        expression.Method = type.GetMethod(expression.MethodName);
                        expression.Instance = obj;
                    }
                }
                this.Result = scopeMethod.Invoke(obj, new object[] { });
                return this.Result;
            }
            catch (Exception ex)
            {
                // Reflection wraps exceptions thrown inside Eval in an outer exception, so the
                // inner message is preferred. Every failure, including compilation errors,
                // surfaces as InvalidOperationException carrying the expression text.
                throw new InvalidOperationException($"Expressão: {this.Expression}, Falha: {(ex.InnerException?.Message ?? ex.Message)}", ex);
            }
        }

        /// <summary>
        /// The 32-byte digest formats as "AB-CD-..." and loses its dashes, giving 64 uppercase hex
        /// characters.
        /// </summary>
        private static string ComputeNameHash(string text)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
        }
    }
}
