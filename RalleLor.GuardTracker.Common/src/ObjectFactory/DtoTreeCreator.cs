using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
    /// <summary>
    /// Создание дерева объектов - промежуточных моделей передачи данных - DTO.
    /// </summary>
    public static class DtoTreeCreator<T> where T : IElement
    {
        /// <summary>
        /// Создание иерархии объектов - промежуточных моделей передачи данных - DTO 
        /// на основании типа группы контента.
        /// </summary>
        /// <param name="src">Исходный корневой узел/элемент.</param>
        /// <returns>Иерархия объектов - промежуточных моделей передачи данных - DTO.</returns>
        public static T Create(T src)
        {
            // The shared DtoFactory.Instance decides which DTO type each node becomes, so the
            // result depends on that factory.
            return ElementTreeSerializer<T>.Create(src, DtoFactory.Instance);
        }
    }
}
