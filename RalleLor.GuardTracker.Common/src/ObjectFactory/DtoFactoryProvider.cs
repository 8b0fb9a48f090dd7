/*
 * Builds at run time an in-memory assembly of concrete classes implementing the element
 * interfaces, and returns a DtoFactory that maps each interface to its class. GetFactory first
 * emits an abstract base class for IElement, then one class for each other element interface in
 * IElement's assembly. It skips the unit interfaces in that loop so it can emit an abstract unit
 * class and derive the building and vehicle classes from it. CreateClassTypeFromInterface emits
 * each class: a constructor, properties with private backing fields, stub methods, and a Visit
 * that dispatches to the matching visitor overload. Each base class is created before the classes
 * derived from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
    public class DtoFactoryProvider
    {
        private const string getPropPrefix = "get_";
        private const string setPropPrefix = "set_";
        private const string visitMethodName = "Visit";
        private const string assemblyName = "RalleLor.GuardTracker.Dto";
        private const string namespaceName = "RalleLor.GuardTracker.Dto";

        private static readonly Type elementVisitorType = typeof(IElementVisitor);
        private static readonly Type elementType = typeof(IElement);

        public static DtoFactory GetFactory()
        {
            AssemblyName assemblyName1 = new AssemblyName("RalleLor.GuardTracker.Dto");
            // Run access keeps the assembly in memory; it can be executed but not saved.
            AssemblyBuilder assemblyBuilder1 = AssemblyBuilder.DefineDynamicAssembly(assemblyName1, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = assemblyBuilder1.DefineDynamicModule(assemblyName1.Name);

            // The abstract root class implements IElement and all its base interfaces, and
            // declares Visit abstract, so each concrete class supplies its own.
            Type elementClassType = CreateClassTypeFromInterface(moduleBuilder, elementType, typeof(object), true, true, true);
            
            // This includes every interface assignable to IElement except IElement itself, unit
            // interfaces included; the loop filters those out.
            IList<Type> interfaces = GetInterfacesForCreation();
            
            DtoFactory result = new DtoFactory(moduleBuilder.Assembly);
            
            //Создаем и регистрируем классы не наследующие базовый класс для класса IUnit
            foreach (Type interfaceType in interfaces)
            {
                // Отложим создание юнитов.
                if(typeof(IUnit).IsAssignableFrom(interfaceType))
                {
                    continue;
                }

                // Base interfaces are off here, so only members declared on the interface itself
                // are emitted; IElement members come from the element base class.
                Type classType = CreateClassTypeFromInterface(moduleBuilder, interfaceType, elementClassType, false, false, true);
                result.Register(interfaceType, classType);
            }

            // Создаем юнит.
            Type unitClassType = CreateClassTypeFromInterface(
                moduleBuilder,
                typeof(IUnit),
                elementClassType,
                true,
                false,
                false);

            // Создаем производные классы от юнита.
            Type buildingType = typeof(IBuilding);
            // Building and vehicle classes derive from the created unit class, inheriting its
            // properties, and add only their own interface's members plus a concrete Visit.
            Type buildingClassType = CreateClassTypeFromInterface(moduleBuilder, buildingType, unitClassType, false, false, true);
            result.Register(buildingType, buildingClassType);

            Type vehicleType = typeof(IVehicle);
            Type vehicleClassType = CreateClassTypeFromInterface(moduleBuilder, vehicleType, unitClassType, false, false, true);
            result.Register(vehicleType, vehicleClassType);

            // IUnit itself is not registered, so the factory cannot create a bare unit.
            return result;
        }

        private static Type CreateClassTypeFromInterface(ModuleBuilder moduleBuilder, Type interfaceType, Type baseClassType,
            bool isAbstract, bool implementBaseInterfaces, bool implementVisit)
        {
            // Drops the leading "I", so IVehicle becomes the class
            // RalleLor.GuardTracker.Dto.Vehicle; two interfaces whose names differ only in that
            // first letter would collide.
            string className = interfaceType.Name.Substring(1);
            TypeAttributes typeAttributes = TypeAttributes.Public;
            if (isAbstract)
                typeAttributes |= TypeAttributes.Abstract;
            TypeBuilder typeBuilder = moduleBuilder.DefineType(namespaceName + "." + className, typeAttributes, baseClassType);
            typeBuilder.AddInterfaceImplementation(interfaceType);

            ConstructorBuilder defaultCtor =
                typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
            ILGenerator ctorILGenerator = defaultCtor.GetILGenerator();

            // Every base here is object or a class emitted by this provider, each with a public
            // parameterless constructor that the new constructor calls first.
            ConstructorInfo baseCtor = baseClassType.GetConstructor(Type.EmptyTypes);

            ctorILGenerator.Emit(OpCodes.Ldarg_0);
            ctorILGenerator.Emit(OpCodes.Call, baseCtor);

            // The finally closes the constructor body with ret even if member emission throws; the
            // exception still propagates.
            try
            {
                ImplementMembers(typeBuilder, ctorILGenerator, interfaceType);

                if (implementBaseInterfaces)
                {
                    foreach (Type type in interfaceType.GetInterfaces())
                    {
                        ImplementMembers(typeBuilder, ctorILGenerator, type);
                    }
                }

                if (implementVisit)
                {
                    ImplementMethodVisit(typeBuilder, isAbstract, interfaceType);
                }
            }
            finally
            {
                ctorILGenerator.Emit(OpCodes.Ret);
            }

            // CreateType completes the class. GetFactory either registers the result or uses it as
            // a base for later classes.
            return typeBuilder.CreateType();
        }

        private static void ImplementMembers(TypeBuilder typeBuilder, ILGenerator ctorILGenerator, Type type)
        {
            // For an interface, GetProperties and GetMethods return only its own declared members,
            // which is why base interfaces are walked separately when requested.
            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                ImplementProperty(typeBuilder, ctorILGenerator, propertyInfo);
            }

            foreach (MethodInfo methodInfo in type.GetMethods())
            {
                // Свойства должны быть уже реализованы.
                if (methodInfo.Name.StartsWith(getPropPrefix) || methodInfo.Name.StartsWith(setPropPrefix))
                    continue;

                // Метод Visit уже реализован.
                if (methodInfo.Name == visitMethodName)
                    continue;

                // Every other method gets a stub body.
                ImplementMethod(typeBuilder, methodInfo);
            }
        }

        private static void ImplementProperty(TypeBuilder typeBuilder, ILGenerator ctorILGenerator, PropertyInfo propInfo)
        {
            // Создадим поле для свойства.
            FieldBuilder backingField = typeBuilder.DefineField(
                propInfo.Name.ToLower(),
                propInfo.PropertyType,
                FieldAttributes.Private);

            // Собственно говоря, свойство.
            PropertyBuilder propBuilder = typeBuilder.DefineProperty(
                propInfo.Name,
                PropertyAttributes.None,
                propInfo.PropertyType,
                null);

            // FamANDAssem | Family sets the same bits as Public (2 | 4 = 6), and VtableLayoutMask
            // equals NewSlot. Accessors are therefore public, sealed, virtual new-slot methods,
            // which can implement the interface accessors by name and signature.
            MethodAttributes methodAttributes =
                MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final |
                MethodAttributes.Virtual | MethodAttributes.HideBySig |
                MethodAttributes.VtableLayoutMask | MethodAttributes.SpecialName;

            // The getter loads this and returns the backing field, which is named after the
            // lowercased property name (Name becomes name).
            if (propInfo.GetGetMethod() != null)
            {
                MethodBuilder propGetMethod = typeBuilder.DefineMethod(
                    getPropPrefix + propInfo.Name,
                    methodAttributes,
                    propInfo.PropertyType,
                    Type.EmptyTypes);

                ILGenerator getMethodILGenerator = propGetMethod.GetILGenerator();

                getMethodILGenerator.Emit(OpCodes.Ldarg_0);
                getMethodILGenerator.Emit(OpCodes.Ldfld, backingField);
                getMethodILGenerator.Emit(OpCodes.Ret);

                propBuilder.SetGetMethod(propGetMethod);
            }

            // A setter is emitted only if the interface declares one, so a get-only interface
            // property stays read-only in the class.
            if (propInfo.GetSetMethod() != null)
            {
                MethodBuilder propSetMethod = typeBuilder.DefineMethod(
                    setPropPrefix + propInfo.Name,
                    methodAttributes,
                    null,
                    new Type[] { propInfo.PropertyType });

                ILGenerator setMethodILGenerator = propSetMethod.GetILGenerator();

                setMethodILGenerator.Emit(OpCodes.Ldarg_0);
                setMethodILGenerator.Emit(OpCodes.Ldarg_1);
                setMethodILGenerator.Emit(OpCodes.Stfld, backingField);
                setMethodILGenerator.Emit(OpCodes.Ret);

                propBuilder.SetSetMethod(propSetMethod);
            }
        }

        private static void ImplementMethod(TypeBuilder typeBuilder, MethodInfo methodInfo)
        {
            // These attributes lack Final and NewSlot, so the stub is public and virtual and can
            // still be overridden in a derived class.
            MethodAttributes methodAttributes =
                MethodAttributes.FamANDAssem |
                MethodAttributes.Family |
                MethodAttributes.Virtual |
                MethodAttributes.HideBySig;

            // The parameter and return types are copied so the stub's signature matches the
            // interface method exactly.
            Type[] argTypes = methodInfo.GetParameters().Select(param => param.ParameterType).ToArray();

            MethodBuilder methodBuilder = typeBuilder.DefineMethod(
                methodInfo.Name,
                methodAttributes,
                methodInfo.ReturnType,
                argTypes);

            ILGenerator methodILGenerator = methodBuilder.GetILGenerator();

            // The body throws NotImplementedException, so the trailing ret is never reached.
            methodILGenerator.ThrowException(typeof(NotImplementedException));
            methodILGenerator.Emit(OpCodes.Ret);
        }

        private static void ImplementMethodVisit(TypeBuilder typeBuilder, bool isAbstract, Type type)
        {
            // The signature is taken from IElement.Visit, so every generated Visit has the same
            // parameters and return type.
            MethodInfo methodInfo = elementType.GetMethod(visitMethodName);

            // With no NewSlot, a concrete Visit in a derived class reuses the slot of the abstract
            // Visit on the element base class and overrides it.
            MethodAttributes methodAttributes =
                MethodAttributes.FamANDAssem |
                MethodAttributes.Family |
                MethodAttributes.Virtual |
                MethodAttributes.HideBySig;

            // On the abstract element base, Visit is declared abstract and gets no body.
            if (isAbstract)
                methodAttributes |= MethodAttributes.Abstract;

            Type[] argTypes = methodInfo.GetParameters().Select(param => param.ParameterType).ToArray();

            MethodBuilder methodBuilder = typeBuilder.DefineMethod(
                methodInfo.Name,
                methodAttributes,
                methodInfo.ReturnType,
                argTypes);

            if (!isAbstract)
            {
                ILGenerator methodILGenerator = methodBuilder.GetILGenerator();

                // This selects the visitor overload whose single parameter is this class's
                // interface, for example Visit(IVehicle) for IVehicle. Each concrete element
                // interface therefore needs a matching overload on IElementVisitor.
                MethodInfo visitorMethodInfo = elementVisitorType.GetMethod(visitMethodName, new Type[]{type});

                // This pushes the visitor argument, then this, and makes a virtual call to the
                // visitor's overload for the element's own type, returning that call's result.
                methodILGenerator.Emit(OpCodes.Ldarg_1);
                methodILGenerator.Emit(OpCodes.Ldarg_0);
                methodILGenerator.Emit(OpCodes.Callvirt, visitorMethodInfo);

                methodILGenerator.Emit(OpCodes.Ret);
            }
        }

        /// <summary>
        /// Only the assembly that defines IElement is scanned, so element interfaces declared
        /// elsewhere get no class.
        /// </summary>
        private static IList<Type> GetInterfacesForCreation()
        {
            Type[] types = elementType.Assembly.GetTypes();

            List<Type> result = new List<Type>();

            foreach (Type type in types)
            {
                if (!type.IsInterface)
                    continue;

                if (!elementType.IsAssignableFrom(type))
                    continue;

                // IElement itself is excluded because its class is the abstract base built first.
                if (type.Equals(elementType))
                    continue;

                result.Add(type);
            }

            return result;
        }
    }
}
