-- Schema and seed of the GardeTro database; run once when the database file is missing.

CREATE TABLE Branch (
    BranchIdGuid TEXT PRIMARY KEY,
    BranchName TEXT NOT NULL,
    DisplayBranchImage TEXT NOT NULL,
    BranchImagePath TEXT NOT NULL DEFAULT '',
    BranchImageName TEXT NOT NULL DEFAULT '',
    VarBase TEXT NOT NULL DEFAULT '',
    VarCat TEXT NOT NULL DEFAULT '',
    VarPrivate TEXT NOT NULL DEFAULT '',
    VarToken TEXT NOT NULL DEFAULT '',
    CompanyFilePath TEXT NOT NULL DEFAULT '',
    MenuFileName TEXT NOT NULL DEFAULT ''
);

CREATE TABLE MenuCard (
    MenuCardId INTEGER PRIMARY KEY,
    BranchIdGuid TEXT NOT NULL REFERENCES Branch (BranchIdGuid),
    ParentMenuCardId INTEGER NOT NULL DEFAULT 0,
    LevelNo INTEGER NOT NULL,
    IsSubmenu INTEGER NOT NULL,
    SortOrder INTEGER NOT NULL,
    MenuCardDescriptShort TEXT NOT NULL,
    MenuCardDescript TEXT NOT NULL DEFAULT '',
    CurrencySymbol TEXT NOT NULL DEFAULT '',
    Price NUMERIC NOT NULL DEFAULT 0,
    IsSoldOut INTEGER NOT NULL DEFAULT 0,
    FoodImg BLOB
);

CREATE TABLE RoleType (
    RoleTypeId INTEGER PRIMARY KEY,
    RoleTypeName TEXT NOT NULL
);

CREATE TABLE Role (
    RoleId INTEGER PRIMARY KEY AUTOINCREMENT,
    UserName TEXT NOT NULL,
    RoleName TEXT NOT NULL,
    RoleType INTEGER NOT NULL REFERENCES RoleType (RoleTypeId),
    RoleRank INTEGER NOT NULL
);

CREATE TABLE AppUser (
    UserName TEXT PRIMARY KEY,
    PasswordHash TEXT NOT NULL,
    Role TEXT NOT NULL,
    ExpiryDate TEXT NOT NULL
);

INSERT INTO Branch VALUES
    ('3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 'Brimetra Bistro', 'Y', 'companies/brimetra/images/', 'logo.png',
     'brimetra', 'bistro', 'brimetra-private', 'brimetra-token', 'companies/brimetra/', 'menu.json,specials.json'),
    ('8c4e2b7a-1d3f-4a6e-b5c9-7e2f1a8d3b02', 'Harbour Cafe', 'N', '', '',
     'harbour', 'cafe', 'harbour-private', 'harbour-token', 'companies/harbour/', 'menu.json');

INSERT INTO MenuCard (MenuCardId, BranchIdGuid, ParentMenuCardId, LevelNo, IsSubmenu, SortOrder, MenuCardDescriptShort, MenuCardDescript, CurrencySymbol, Price, IsSoldOut, FoodImg) VALUES
    (1, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 0, 0, 1, 1, 'Starters', '', '', 0, 0, NULL),
    (10, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 1, 1, 1, 2, 'Soups', '', '', 0, 0, NULL),
    (100, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 10, 2, 0, 3, 'Tomato soup', 'Roasted tomatoes and basil', '$', 4.5, 0, NULL),
    (101, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 10, 2, 0, 4, 'Onion soup', 'With a cheese crouton', '$', 5, 1, NULL),
    (11, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 1, 1, 1, 5, 'Salads', '', '', 0, 0, NULL),
    (110, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 11, 2, 0, 6, 'Garden salad', 'Leaves, cucumber and lemon dressing', '$', 6.25, 0,
     X'89504E470D0A1A0A0000000D494844520000001000000010080200000090916836000000164944415478DA6378562147126218D530AA61F86A0000CD2A7C106FB48ACF0000000049454E44AE426082'),
    (12, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 1, 1, 0, 7, 'Garlic bread', 'Baked with herb butter', '$', 3, 0, NULL),
    (2, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 0, 0, 1, 8, 'Mains', '', '', 0, 0, NULL),
    (20, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 2, 1, 1, 9, 'Grills', '', '', 0, 0, NULL),
    (200, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 20, 2, 0, 10, 'Chicken burger', 'Grilled chicken, slaw and fries', '$', 12.9, 0, NULL),
    (201, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 20, 2, 0, 11, 'Ribeye steak', '300 g with pepper sauce', '$', 24, 0, NULL),
    (3, '3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01', 0, 0, 0, 12, 'Chef''s special', 'Ask for today''s dish', '$', 18.5, 0, NULL),
    (4, '8c4e2b7a-1d3f-4a6e-b5c9-7e2f1a8d3b02', 0, 0, 1, 1, 'Drinks', '', '', 0, 0, NULL),
    (40, '8c4e2b7a-1d3f-4a6e-b5c9-7e2f1a8d3b02', 4, 1, 0, 2, 'Flat white', 'Double shot', '$', 3.8, 0, NULL);

INSERT INTO RoleType (RoleTypeId, RoleTypeName) VALUES (1, 'Kitchen'), (2, 'Service'), (3, 'Management');

INSERT INTO Role (UserName, RoleName, RoleType, RoleRank) VALUES
    ('admin', 'Head chef', 1, 100),
    ('admin', 'Floor manager', 3, 110),
    ('admin', 'Host', 2, 120);

-- Passwords: admin-pass and waiter-pass, hashed by ASP.NET Core's PasswordHasher.
INSERT INTO AppUser (UserName, PasswordHash, Role, ExpiryDate) VALUES
    ('admin', 'AQAAAAIAAYagAAAAEIh0WAGIjQdZHS5Jkw50S0HGC75bsH/GNM9ngQMyEE9qhs99kIhS4DWwHJisFcDSpw==', 'Administrator', date('now', '+60 days')),
    ('waiter', 'AQAAAAIAAYagAAAAEKOH6N7TumHY+ZCQ2lQw+YBRetpIK3haebkfW35MY10jKSoJtK0VlvMY48sxOP5y6g==', 'Staff', date('now', '+11 days'));
