using System;

namespace CyraRel.MptSpecific.Dtm
{
    /// <summary>
    /// Описание таблицы пользователя для вывода ошибок разбора: индикаторы и описание
    /// </summary>
    [Flags]
    public enum UserTableInfoStatusFlags : byte
    {
        /// <summary>
        /// Слишком мало точек в таблице
        /// </summary>
        TooFewPoints = 1,

        /// <summary>
        /// Пустая таблица
        /// </summary>
        EmptyTable = 2,

        /// <summary>
        /// Таблица не монотонна
        /// </summary>
        NotMonotonous = 4,

        /// <summary>
        /// Ошибка в CRC таблицы
        /// </summary>
        BadCrc = 8,

        /// <summary>
        /// Ошибки отношения записей к таблице
        /// </summary>
        BadRelations = 16,
    };

    /// <summary>
    /// Описание записи пользователя для вывода ошибок разбора: индикаторы и описание
    /// </summary>
    [Flags]
    public enum UserTableStatusFlags : byte
    {
        /// <summary>
        /// Недопустимое значение записи
        /// </summary>
        BadEntryValue = 1 << 7,

        /// <summary>
        /// Недостаточно места в таблице
        /// </summary>
        NotEnoughFreeSpace = 1 << 6,

        /// <summary>
        /// Запись не предназначена для использования
        /// </summary>
        NotForUse = 1 << 5,

        /// <summary>
        /// Не связана с другими записями
        /// </summary>
        BadRelations = 1 << 4,

        /// <summary>
        /// Ошибка в CRC таблицы
        /// </summary>
        BadCrc = 1 << 3,

        /// <summary>
        /// Таблица не монотонна
        /// </summary>
        NotMonotonous = 1 << 2,

        /// <summary>
        /// Ошибка при удалении
        /// </summary>
        DeleteError = 1 << 1,

        /// <summary>
        /// Невозможно записать, такая же запись уже записана
        /// </summary>
        TheSameRecord = 1 << 0,
    };
}
