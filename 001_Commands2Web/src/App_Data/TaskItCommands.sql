-- The schema of the task list, with the six categories of TaskCategoryEnum and a few tasks.
CREATE TABLE TaskCategories (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name NVARCHAR(50) NOT NULL
);

CREATE TABLE Tasks (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name NVARCHAR(250) NOT NULL,
    Description NVARCHAR(1000),
    TaskCategoryID INTEGER NOT NULL REFERENCES TaskCategories (ID),
    DueDate DATETIME,
    CompletionDate DATETIME,
    CreatedDate DATETIME NOT NULL,
    ModifiedDate DATETIME NOT NULL
);

INSERT INTO TaskCategories (ID, Name) VALUES
    (1, 'Inbox'), (2, 'Actions'), (3, 'Waiting'), (4, 'Someday'), (5, 'Ticklers'), (6, 'Reference');

INSERT INTO Tasks (Name, Description, TaskCategoryID, DueDate, CompletionDate, CreatedDate, ModifiedDate) VALUES
    ('Sort the mail', 'Letters from the week', 1, NULL, NULL, '2026-01-05 09:00:00', '2026-01-05 09:00:00'),
    ('Call the plumber', 'The kitchen tap drips', 2, '2026-01-09 00:00:00', NULL, '2026-01-05 09:10:00', '2026-01-05 09:10:00'),
    ('Write the report', NULL, 2, '2026-01-12 00:00:00', NULL, '2026-01-05 09:20:00', '2026-01-05 09:20:00'),
    ('Parts for the bike', 'Ordered, not yet sent', 3, NULL, NULL, '2026-01-05 09:30:00', '2026-01-05 09:30:00'),
    ('Learn to sail', NULL, 4, NULL, NULL, '2026-01-05 09:40:00', '2026-01-05 09:40:00'),
    ('Renew the passport', NULL, 5, '2026-03-01 00:00:00', NULL, '2026-01-05 09:50:00', '2026-01-05 09:50:00'),
    ('Tax numbers', 'Kept for the return', 6, NULL, NULL, '2026-01-05 10:00:00', '2026-01-05 10:00:00');
